namespace lorvevia.run.Protocol
{
    /// <summary>
    /// A service answer: the data it carried, or the error the service reported instead.
    /// </summary>
    public class Result<T>
    {
        public T Data { get; set; }

        public ErrorType Error { get; set; }

        public bool IsSuccess { get { return Error == ErrorType.NoError; } }
    }

    /// <summary>
    /// The service rejected the request's CRC: the password differs from the cabinet's.
    /// </summary>
    public class InvalidCrcException : System.Exception
    {
        public InvalidCrcException() : base("CRC not valid") { }
    }
}
