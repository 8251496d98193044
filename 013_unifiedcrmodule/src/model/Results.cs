namespace unifiedcr.module.model;

/// <summary>Result of a task without data.</summary>
public record Result(string Error = "");

public record ErrorResult<T>(T Error);
