/// <summary>
/// Arithmetic operators of a parsed token, with OP_NONE as 0.
/// </summary>
public enum EParsedTokenOperator
{
    OP_NONE,
    OP_MULTIPLY,
    OP_DIVIDE,
    OP_ADD,
    OP_SUBTRACT,
}
