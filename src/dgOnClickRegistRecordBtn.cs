/// <summary>
/// Parameterless click callback for the record registration button.
/// </summary>
public delegate void dgOnClickRegistRecordBtn();
