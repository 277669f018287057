// 代替 Microsoft SQL Server 的查询引擎：把 T-SQL 文本切分成记号。
using System;
using System.Collections.Generic;
using System.Text;

namespace SqlServerStandIn
{
    enum TokKind { Ident, QIdent, Var, Str, Num, Hex, Op, End }

    class Token
    {
        public TokKind Kind; public string Text; public int Pos; public int Line;
        public bool Unicode;                         // N'...'
        public string Upper { get { return Kind == TokKind.Ident ? Text.ToUpperInvariant() : null; } }
        public override string ToString() { return Text; }
    }

    static class Lexer
    {
        static bool IdStart(char c) { return char.IsLetter(c) || c == '_' || c == '#'; }
        static bool IdPart(char c) { return char.IsLetterOrDigit(c) || c == '_' || c == '#' || c == '$' || c == '@'; }

        public static List<Token> Tokenize(string s)
        {
            var list = new List<Token>();
            int i = 0, line = 1, n = s.Length;
            while (true)
            {
                while (i < n)
                {
                    char c = s[i];
                    if (c == '\n') { line++; i++; }
                    else if (char.IsWhiteSpace(c)) i++;
                    else if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; }
                    else if (c == '/' && i + 1 < n && s[i + 1] == '*')
                    {
                        int depth = 0;
                        while (i < n)
                        {
                            if (s[i] == '/' && i + 1 < n && s[i + 1] == '*') { depth++; i += 2; }
                            else if (s[i] == '*' && i + 1 < n && s[i + 1] == '/') { i += 2; if (--depth == 0) break; }
                            else { if (s[i] == '\n') line++; i++; }
                        }
                    }
                    else break;
                }
                if (i >= n) { list.Add(new Token { Kind = TokKind.End, Text = "", Pos = n, Line = line }); return list; }
                var t = new Token { Pos = i, Line = line };
                char ch = s[i];
                if ((ch == 'N' || ch == 'n') && i + 1 < n && s[i + 1] == '\'') { t.Unicode = true; i++; ch = '\''; }
                if (ch == '\'')
                {
                    var sb = new StringBuilder(); i++;
                    while (true)
                    {
                        if (i >= n) throw new SqlErrorException("Unclosed quotation mark after the character string '" + sb + "'.", 105);
                        if (s[i] == '\'') { if (i + 1 < n && s[i + 1] == '\'') { sb.Append('\''); i += 2; continue; } i++; break; }
                        if (s[i] == '\n') line++;
                        sb.Append(s[i++]);
                    }
                    t.Kind = TokKind.Str; t.Text = sb.ToString();
                }
                else if (ch == '[' || ch == '"')
                {
                    char close = ch == '[' ? ']' : '"'; i++;
                    var sb = new StringBuilder();
                    // An unclosed [ or double-quoted name runs to the end of the text and is taken
                    // without error, while SQL Server reports the unclosed quotation mark.
                    while (i < n) { if (s[i] == close) { if (i + 1 < n && s[i + 1] == close) { sb.Append(close); i += 2; continue; } break; } sb.Append(s[i++]); }
                    i++;
                    t.Kind = TokKind.QIdent; t.Text = sb.ToString();
                }
                else if (ch == '@')
                {
                    int start = i++;
                    while (i < n && IdPart(s[i])) i++;
                    t.Kind = TokKind.Var; t.Text = s.Substring(start, i - start);
                }
                else if (ch == '0' && i + 1 < n && (s[i + 1] == 'x' || s[i + 1] == 'X'))
                {
                    int start = i; i += 2;
                    while (i < n && Uri.IsHexDigit(s[i])) i++;
                    t.Kind = TokKind.Hex; t.Text = s.Substring(start + 2, i - start - 2);
                }
                else if (char.IsDigit(ch) || (ch == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
                {
                    int start = i;
                    while (i < n && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                    if (i < n && (s[i] == 'e' || s[i] == 'E') && i + 1 < n && (char.IsDigit(s[i + 1]) || ((s[i + 1] == '-' || s[i + 1] == '+') && i + 2 < n && char.IsDigit(s[i + 2]))))
                    { i += 2; while (i < n && char.IsDigit(s[i])) i++; }
                    t.Kind = TokKind.Num; t.Text = s.Substring(start, i - start);
                }
                else if (IdStart(ch))
                {
                    int start = i;
                    while (i < n && IdPart(s[i])) i++;
                    t.Kind = TokKind.Ident; t.Text = s.Substring(start, i - start);
                }
                else
                {
                    string two = i + 1 < n ? s.Substring(i, 2) : "";
                    if (two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == "!<" || two == "!>") { t.Text = two; i += 2; }
                    else { t.Text = ch.ToString(); i++; }
                    t.Kind = TokKind.Op;
                }
                list.Add(t);
            }
        }
    }
}
