namespace MKShared.Core
{
    /// <summary>
    /// Base request body class
    /// </summary>
    public class MKRequestBody
    {
    }
}
