// The app is one per process (Application.Current, Shell.Current, the main thread): test classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
