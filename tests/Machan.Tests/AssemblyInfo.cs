using Xunit;

// The window tests share one libgdiplus, which is not safe to drive from several test threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
