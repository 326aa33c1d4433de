using Xunit;

// Device tests share the app's static container, and measure the host's busy threads when the device starts; other tests running beside them would blur that.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
