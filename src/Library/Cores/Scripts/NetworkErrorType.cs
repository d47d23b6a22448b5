/// <summary>
/// Network error kinds; the single member is explicitly numbered one.
/// </summary>
public enum NetworkErrorType
{
    READ_BASE_INFO_ERROR=1,
}
