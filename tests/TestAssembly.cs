using Xunit;

// The app's jobs share Application.Current, the data store and the ApiServer: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
