using Xunit;

// WinForms under Mono is not thread-safe: the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
