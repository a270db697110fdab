public delegate void DataCheckedHandler();
public delegate void LogRefreshHandler();
