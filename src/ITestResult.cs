/// <summary>
/// Read-only result of one test run, giving its outcome state, identifiers, output text, duration
/// and status flags.
/// </summary>
public interface ITestResult
{
    UnityTest.TestResultState ResultState { get; }
    string Message { get; }
    string Logs { get; }
    bool Executed { get; }
    string Name { get; }
    string FullName { get; }
    string Id { get; }
    bool IsSuccess { get; }
    double Duration { get; }
    string StackTrace { get; }
    bool IsIgnored { get; }
}
