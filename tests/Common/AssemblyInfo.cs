// Mono 6.8 now and then crashes or fails to load a method when xunit runs test classes on
// several threads at once; the classes of each test project run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
