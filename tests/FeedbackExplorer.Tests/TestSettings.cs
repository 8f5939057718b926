using Xunit;

// Windows Forms under Mono shares one message pump among threads: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
