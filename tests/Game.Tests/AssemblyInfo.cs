using Xunit;

// The engine stand-in is one world per process: tests run one at a time, each starting with Player.Reset().
[assembly: CollectionBehavior(DisableTestParallelization = true)]
