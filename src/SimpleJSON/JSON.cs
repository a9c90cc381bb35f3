/*
 * A recursive-descent JSON reader. Parse walks the text once with one index passed by ref:
 * ParseValue recurses into each object member and array element, ParseString reads quoted text,
 * and At, Expect and SkipSpace handle single characters. Every syntax error, including running off
 * the end, is raised as a FormatException, which Parse turns into null, so no partly built tree is
 * returned. Objects become JSONClass, arrays JSONArray, and scalars JSONData, which keeps numbers
 * and the words true, false and null as their source text.
 */
using System;
using System.Globalization;
using System.Text;

namespace SimpleJSON {
    public static class JSON {
        /// <summary>
        /// Parses a JSON text into its nodes. A text that is not JSON (an error page, an empty body)
        /// gives null, so a caller can treat it as a failed download.
        /// </summary>
        public static JSONNode Parse (string aJSON) {
            if (aJSON == null)
                return null;
            int i = 0;
            try {
                JSONNode node = ParseValue(aJSON, ref i);
                SkipSpace(aJSON, ref i);
                // Text left over after the first value makes the whole parse fail: "{} x" gives
                // null, not the empty object.
                return i == aJSON.Length ? node : null;
            }
            catch (FormatException) {
                return null;
            }
        }

        private static JSONNode ParseValue (string s, ref int i) {
            SkipSpace(s, ref i);
            char c = At(s, i);
            if (c == '{' || c == '[') {
                // The cast gives both branches of the conditional the common type JSONNode.
                JSONNode container = c == '{' ? new JSONClass() : (JSONNode)new JSONArray();
                char end = c == '{' ? '}' : ']';
                i++;
                SkipSpace(s, ref i);
                // An empty container ends here, so "[]" and "{ }" never reach the member loop,
                // which expects a value.
                if (At(s, i) == end) {
                    i++;
                    return container;
                }
                while (true) {
                    string key = null;
                    if (c == '{') {
                        SkipSpace(s, ref i);
                        key = ParseString(s, ref i);
                        SkipSpace(s, ref i);
                        Expect(s, ref i, ':');
                    }
                    // Objects add through JSONClass.Add, which replaces a repeated key:
                    // {"a":1,"a":2} ends with a as 2, in the first a's place.
                    container.Add(key, ParseValue(s, ref i));
                    SkipSpace(s, ref i);
                    // A trailing comma fails: in "[1,]" the next ParseValue finds ']' and throws,
                    // because its token is empty.
                    if (At(s, i) != ',') {
                        Expect(s, ref i, end);
                        return container;
                    }
                    i++;
                }
            }
            if (c == '"')
                return new JSONData(ParseString(s, ref i));
            int start = i;
            // A bare token runs over letters, digits and sign or point characters, so "-1.5e+3" is
            // taken as one token.
            while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '-' || s[i] == '+' || s[i] == '.'))
                i++;
            string token = s.Substring(start, i - start);
            if (token == "true" || token == "false")
                return new JSONData(token, true);
            if (token == "null")
                return new JSONData(null, true);
            double number;
            // The token must end in a digit, which rejects "1." and also "Infinity" and "NaN",
            // even though double.TryParse accepts those.
            if (token.Length > 0 && char.IsDigit(token[token.Length - 1]) && double.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                return new JSONData(token, true);
            throw new FormatException("Unexpected text at " + start);
        }

        private static string ParseString (string s, ref int i) {
            Expect(s, ref i, '"');
            StringBuilder result = new StringBuilder();
            while (true) {
                // At throws at the end of the text, so an unclosed string fails instead of
                // looping.
                char c = At(s, i++);
                if (c == '"')
                    return result.ToString();
                if (c != '\\') {
                    result.Append(c);
                    continue;
                }
                char e = At(s, i++);
                switch (e) {
                    case 'n': result.Append('\n'); break;
                    case 'r': result.Append('\r'); break;
                    case 't': result.Append('\t'); break;
                    case 'b': result.Append('\b'); break;
                    case 'f': result.Append('\f'); break;
                    case 'u':
                        string hex = "" + At(s, i) + At(s, i + 1) + At(s, i + 2) + At(s, i + 3);
                        result.Append((char)Convert.ToInt32(hex, 16));
                        i += 4;
                        break;
                    // Any other escaped character stands for itself, which covers \", \\ and \/.
                    default: result.Append(e); break;
                }
            }
        }

        private static char At (string s, int i) {
            // Only the upper bound is checked; callers never move i below zero.
            if (i >= s.Length)
                throw new FormatException("Unexpected end of the text");
            return s[i];
        }

        private static void Expect (string s, ref int i, char c) {
            if (At(s, i) != c)
                throw new FormatException("Expected " + c + " at " + i);
            i++;
        }

        private static void SkipSpace (string s, ref int i) {
            // char.IsWhiteSpace accepts more characters than JSON's four whitespace characters.
            while (i < s.Length && char.IsWhiteSpace(s[i]))
                i++;
        }
    }
}
