// The program keeps its settings in static fields and reads Cyberramq.ini from the current folder: one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
