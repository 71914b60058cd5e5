using System;

/// <summary>
/// A request the server (or local storage) refused: the error code and the message for the player.
/// </summary>
public class ResponseException : Exception
{
    private int code;

    public ResponseException(int code, string message) : base(message)
    {
        this.code = code;
    }

    public int Code
    {
        get { return code; }
    }
}
