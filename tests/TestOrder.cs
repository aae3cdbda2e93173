using Xunit;

// The game keeps its state in statics (save data, readers, the engine's scene), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
