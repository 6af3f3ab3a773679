/// <summary>How the ball physics reports an event back to the ball object.</summary>
public delegate void BallReportCallBack(ObjectReportType reportType);
