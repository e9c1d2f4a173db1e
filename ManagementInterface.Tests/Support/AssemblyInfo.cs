using Xunit;

// Every test hosts the stand-in back end on the same fixed localhost ports.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
