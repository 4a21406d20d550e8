using System.Collections.Generic;
using System.Globalization;
using System.Text;

// Fills the argument tokens of a skill description (string table 3) with values of a card at a skill level.
// A token is {EXPR}: operands joined by * / + - (* and / first), with a last ! for one decimal place (else a whole
// number), e.g. "Deals {ATK*1.2+SLV*10} damage", "{INT/10+0.5!}% faster". An operand is a number, SLV (the skill
// level), LV (the card level), STR DEX AGI INT WIS CON, ATK, MATK or HP (max health). A token that does not read
// stays as written.
public class CardDescParser
{
    // The most tokens met in one description so far.
    public static int MaxArguments = 0;

    private PlayerCard Card;

    public CardDescParser(PlayerCard card)
    {
        Card = card;
    }

    public string GetParsedString(string text, int skillLevel)
    {
        if (string.IsNullOrEmpty(text))
            return text;

        StringBuilder sb = new StringBuilder();
        int count = 0;
        int pos = 0;
        while (pos < text.Length)
        {
            int open = text.IndexOf('{', pos);
            int close = (open < 0) ? -1 : text.IndexOf('}', open + 1);
            if (close < 0)
            {
                sb.Append(text, pos, text.Length - pos);
                break;
            }

            sb.Append(text, pos, open - pos);
            string value = Evaluate(Parse(text.Substring(open + 1, close - open - 1)), skillLevel);
            sb.Append(value ?? text.Substring(open, close - open + 1));
            ++count;
            pos = close + 1;
        }

        if (count > MaxArguments)
            MaxArguments = count;

        return sb.ToString();
    }

    // The token's children in order: operand, operator, operand ... and a last "!" when it asks for decimals.
    private ParsedToken Parse(string expr)
    {
        ParsedToken token = new ParsedToken();
        token.SetName(expr);

        int start = 0;
        for (int i = 0; i <= expr.Length; i++)
        {
            if ((i == expr.Length && start < i) || (i < expr.Length && "*/+-!".IndexOf(expr[i]) >= 0))
            {
                token.AddChild(expr.Substring(start, i - start).Trim());
                if (i < expr.Length)
                    token.AddChild(expr[i].ToString());
                start = i + 1;
            }
        }
        return token;
    }

    private string Evaluate(ParsedToken token, int skillLevel)
    {
        List<ParsedToken> terms = new List<ParsedToken>(token.Childs);
        bool bFloat = terms.Count > 0 && terms[terms.Count - 1].IsFloat();
        if (bFloat)
            terms.RemoveAt(terms.Count - 1);
        if (terms.Count % 2 == 0)
            return null;

        // * and / fold into the running term; + and - start a new one.
        List<float> values = new List<float>();
        List<EParsedTokenOperator> ops = new List<EParsedTokenOperator>();
        for (int i = 0; i < terms.Count; i += 2)
        {
            float value;
            if (terms[i].IsOperator() || terms[i].IsFloat() || !GetValue(terms[i].Name, skillLevel, out value))
                return null;
            if (i > 0 && !terms[i - 1].IsOperator())
                return null;

            EParsedTokenOperator op = (i == 0) ? EParsedTokenOperator.OP_ADD : terms[i - 1].GetOperator();
            if (op == EParsedTokenOperator.OP_MULTIPLY)
                values[values.Count - 1] *= value;
            else if (op == EParsedTokenOperator.OP_DIVIDE)
            {
                if (value == 0.0f)
                    return null;
                values[values.Count - 1] /= value;
            }
            else
            {
                ops.Add(op);
                values.Add(value);
            }
        }

        float result = 0.0f;
        for (int i = 0; i < values.Count; i++)
            result += (ops[i] == EParsedTokenOperator.OP_SUBTRACT) ? -values[i] : values[i];

        if (bFloat)
            return result.ToString("0.0", CultureInfo.InvariantCulture);
        return ((int)System.Math.Round(result)).ToString();
    }

    private bool GetValue(string name, int skillLevel, out float value)
    {
        value = 0.0f;
        if (name == "SLV")
        {
            value = skillLevel;
            return true;
        }
        if (float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            return true;
        if (Card == null)
            return false;

        switch (name)
        {
            case "LV":   value = Card.GetLevel(); return true;
            case "STR":  value = Card.GetStrenth(); return true;
            case "DEX":  value = Card.GetDexterity(); return true;
            case "AGI":  value = Card.GetAgility(); return true;
            case "INT":  value = Card.GetIntelligence(); return true;
            case "WIS":  value = Card.GetWisdom(); return true;
            case "CON":  value = Card.GetConstitution(); return true;
            case "ATK":  value = Card.GetAtkPower(); return true;
            case "MATK": value = Card.GetMagicAtkPower(); return true;
            case "HP":   value = Card.GetMaxHealth(); return true;
        }
        return false;
    }
}
