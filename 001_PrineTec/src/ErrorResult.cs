namespace PrineTec
{
    /// <summary>
    /// Plain payload holding a code and a description; the constructor requires both.
    /// </summary>
    public class ErrorResult
    {
        public ErrorResult(string errorCode, string errorDescription)
        {
            // Set properties
            this.ErrorCode = errorCode;
            this.ErrorDescription = errorDescription;
        }

        /// <summary>
        /// This parameter represents the Error Code
        /// </summary>
        public string ErrorCode { get; set; }
        /// <summary>
        /// This parameter represents the Error Description
        /// </summary>
        public string ErrorDescription { get; set; }
    }
}
