/*
 * Logging contract for plain messages and for the start, success and failure of URL requests.
 */
#region

#endregion

interface IGALogger
{
    void log(string data);
    void logStartRequest(string url);
    void logSuccessfulRequest(string url);
    void logFailedRequest(string url, string error);
}
