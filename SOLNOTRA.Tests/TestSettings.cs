using Xunit;

// WinForms under Mono takes one UI thread at a time: the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
