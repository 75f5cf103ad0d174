using Xunit;

// The project keeps its state in statics: the tests run one at a time.
[assembly: CollectionBehavior( DisableTestParallelization = true )]
