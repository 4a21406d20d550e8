/*
 * Builds a tree of named tokens: AddChild creates and appends child nodes, and the operator checks
 * classify a token only by an exact match on its Name.
 */
using System.Collections.Generic;

public class ParsedToken
{
    public string Name;
    public bool bValid;
    public List<ParsedToken> Childs = new List<ParsedToken>();

    public ParsedToken()
    {
    }

    public void SetName(string newName)
    {
        Name = newName;
        // bValid becomes true only here, so a token stays invalid until it is named.
        bValid = true;
    }

    public bool HasChild()
    {
        return Childs.Count > 0;
    }

    public bool IsOperator()
    {
        if ( Name == "*" || Name == "/" || Name == "+" || Name == "-" )
        {
            return true;
        }
        return false;
    }

    public bool IsFloat()
    {
        // Only the exact name "!" counts.
        if ( Name == "!" )
        {
            return true;
        }
        return false;
    }

    // Name이 연산자인 경우, 어떤 타입의 operator인지를 리턴한다.
    public EParsedTokenOperator GetOperator()
    {
        if ( Name == "*" )
            return EParsedTokenOperator.OP_MULTIPLY;
        else if ( Name == "/" )
            return EParsedTokenOperator.OP_DIVIDE;
        else if ( Name == "+" )
            return EParsedTokenOperator.OP_ADD;
        else if ( Name == "-" )
            return EParsedTokenOperator.OP_SUBTRACT;

        return EParsedTokenOperator.OP_NONE;
    }


    public ParsedToken AddChild(string childName)
    {
        // A null or empty name adds nothing and returns null, so callers must check the result
        // before using it.
        if ( string.IsNullOrEmpty(childName) == false )
        {
            ParsedToken newToken = new ParsedToken();
            newToken.SetName(childName);
            Childs.Add(newToken);
            return newToken;
        }
        return null;
    }
};
