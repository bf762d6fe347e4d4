using Xunit;

// The program keeps its QuickBooks session and settings in static state, so test classes run one
// at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
