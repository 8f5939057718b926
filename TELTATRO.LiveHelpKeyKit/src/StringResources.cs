/*
 * Wraps StringManager lookups, passing typeof(StringResources) as the type on every call along
 * with the given id and s arguments.
 */
using TELTATRO.CoreKit;

namespace TELTATRO.LiveHelpKeyKit
  {
  internal abstract class StringResources : StringManager
    {
    static public string Get(int id, string s ) { return StringManager.Get(typeof(StringResources), id, s ); }
    static public string Get(StringList langs, int id, string s) { return StringManager.Get(langs, typeof(StringResources), id, s); }
    static public string GetSL(int id, string s ) { return StringManager.GetSL(typeof(StringResources), id, s); }
    }
  }
