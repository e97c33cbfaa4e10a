// The game keeps its state in statics (Static.instance, the PItem and Item registries), so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
