/*
 * Declares an enum of four named scheme values.
 */
namespace TELTATRO.StartPageKit
{
    public enum TorbeTraColorScheme
    {
        /// <summary>
        /// Values are numbered 0 to 3 in declaration order.
        /// </summary>
        Flare,
        Capture,
        Mimic,
        XEdit
    }
}
