/*
 * Classifies a tokenized terminal screen into a ScreenType. Grammar holds a set of upper-cased
 * words and a hit count for each word. ScreenRecognizer.Recognize hands the TokenStream to five
 * IRecognizer implementations in a fixed order and returns the first type accepted, or Default.
 * Most recognizers first run a GrammarMatcher with one of the shared static grammars as a keyword
 * gate, then build ExprTree patterns and run a StreamMatcher over the same stream. Hit counts live
 * in the static grammar instances, which every caller shares, and only ClearHits resets them.
 */
using System;
using System.Collections.Generic;
namespace Dorvoza.Parser
{
    public class Grammar
    {
        /// <summary>
        /// Keyword sets for each screen kind. They are static and shared, so any hit counts
        /// recorded on them persist from one recognition to the next.
        /// </summary>
        public static Grammar MessageGrammer = new Grammar("Info", "Warning", "Error", "INFORM");
        public static Grammar MenuGrammer = new Grammar("Receiving", "Inventory", "Inbound",
                "Outbound", "In", "Out", "Bound", "Returns", "Support", "Menu", "Select", "Selection",
                "Command", "Cancel", "Capture", "Anchor", "Audit", "Parcel", "Pick", "Load", "Seq", "Task",
                "Verify", "Container", "Pack", "Modify", "Print", "Confirm", "Combine", "Comb", "Consume",
                "Unconsume", "Full", "Partial", "Keyboard", "Scan", "MSR", "Test", "Putaway", "Picking");
        public static Grammar SignOnGrammar = new Grammar("User", "Username", "Password", "Passwd",
                "Warehouse", "Management");
        public static Grammar InputGrammar = new Grammar("Css", "Tote", "Carton", "Ctn", "Cart", "Pallet", "Plt", "Container", "Cnt",
                        "Location", "Locn", "Lc", "Lot", "Qty", "Qt", "SKU", "Barcode", "Task", "Nbr", "LPN", "iLPN", "oLPN", "OutQ");

        /// <summary>
        /// Holds the upper-cased words. The set drops duplicates, so "Container" and "CONTAINER"
        /// are stored once.
        /// </summary>
        private readonly HashSet<string> _dictionary = new HashSet<string>();
        /// <summary>
        /// Match count per upper-cased word, keyed the same way as _dictionary. Only words found in
        /// _dictionary ever get an entry.
        /// </summary>
        private readonly Dictionary<string, int> _hits = new Dictionary<string, int>();

        /// <summary>
        /// Each word is upper-cased on the way in, so Match and HitCount can compare without regard
        /// to case by upper-casing their argument too.
        /// </summary>
        public Grammar(params string[] dictionary)
        {
            foreach (var word in dictionary)
                this._dictionary.Add(word.ToUpper());
        }

        /// <summary>
        /// Number of distinct upper-cased words, e.g. 2 for ("Qty", "QTY", "Lot").
        /// </summary>
        public int Count
        {
            get { return this._dictionary.Count; }
        }

        /// <summary>
        /// Resets every hit count to zero. Call it before a match run when the counts must reflect
        /// one stream only, as SignOnRecognizer does.
        /// </summary>
        public void ClearHits()
        {
            this._hits.Clear();
        }

        /// <summary>
        /// Case-insensitive lookup of how many times Match accepted this word since the last
        /// ClearHits. A word never seen gives 0 rather than throwing.
        /// </summary>
        public int HitCount(string literal)
        {
            var key = literal.ToUpper();
            if (!this._hits.ContainsKey(key))
                return 0;

            return this._hits[key];
        }


        /// <summary>
        /// Returns true when the word is in the set, ignoring case, and bumps its hit count: the
        /// first hit stores 1 and later hits add 1, so matching "user" twice makes HitCount("User")
        /// 2. Words not in the set are neither counted nor stored.
        /// </summary>
        public bool Match(string literal)
        {
            var key = literal.ToUpper();
            if (this._dictionary.Contains(key))
            
            {
                if (this._hits.ContainsKey(key))
                    this._hits[key]++;
                else
                    this._hits[key] = 1;

                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Tries the recognizers in a fixed priority order, and a screen that satisfies several of them
    /// gets the earliest type. For example, a message box that also contains menu words is reported
    /// as Message.
    /// </summary>
    public class ScreenRecognizer
    {
        /// <summary>
        /// One instance of each recognizer is created once and reused for every call.
        /// </summary>
        private static readonly IRecognizer defaultMessageRecognizer = new MessageRecognizer();
        private static readonly IRecognizer defaultMenuRecognizer = new MenuRecognizer();
        private static readonly IRecognizer defaultSignOnRecognizer = new SignOnRecognizer();
        private static readonly IRecognizer defaultInputRecognizer = new InputRecognizer();
        private static readonly IRecognizer defaultPartialScreenRecognizer = new PartialScreenRecognizer();

        public static ScreenType Recognize(TokenStream tokenStream)
        {
            if (defaultMessageRecognizer.IsScreenType(tokenStream))
                return ScreenType.Message;

            if (defaultMenuRecognizer.IsScreenType(tokenStream))
                return ScreenType.Menu;

            if (defaultSignOnRecognizer.IsScreenType(tokenStream))
                return ScreenType.SignOn;

            if (defaultInputRecognizer.IsScreenType(tokenStream))
                return ScreenType.Input;

            if (defaultPartialScreenRecognizer.IsScreenType(tokenStream))
                return ScreenType.Partial;

            // Reached only when all five recognizers reject the stream.
            return ScreenType.Default;
        }
    }

    public class MessageRecognizer : IRecognizer
    {
        /// <summary>
        /// Accepts only if a message keyword is present and one of three framing patterns matches
        /// exactly once. Each pattern is a SelectList of a delimiter, a GrammarNode on
        /// MessageGrammer, a BANG node wrapped in RepeatMatch with bounds 0 and 1, and the
        /// delimiter again.
        /// </summary>
        public bool IsScreenType(TokenStream tokenStream)
        {
            var matcher = new StreamMatcher();
            var grammarMatcher = new GrammarMatcher();
            grammarMatcher.Match(tokenStream, Grammar.MessageGrammer);
            // Keyword gate, run before any pattern is built.
            if (grammarMatcher.FoundMatches == 0) return false;

            ExprTree.SelectList expr = new ExprTree.SelectList(
                new ExprTree.SymbolNode(Symbol.MESSAGE_BOX),
                new ExprTree.GrammarNode(Grammar.MessageGrammer),
                new ExprTree.RepeatMatch(new ExprTree.SymbolNode(Symbol.BANG), 0, 1),
                new ExprTree.SymbolNode(Symbol.MESSAGE_BOX));

            // |      <<LPN>> has been successfully closed.            |
            if (matcher.Match(tokenStream, expr).Count == 1)
                return true;
            // |                  !!! 802015090 !!!                     |

            expr = new ExprTree.SelectList(
                new ExprTree.SymbolNode(Symbol.MESSAGE_ASCII),
                new ExprTree.GrammarNode(Grammar.MessageGrammer),
                new ExprTree.RepeatMatch(new ExprTree.SymbolNode(Symbol.BANG), 0, 1),
                new ExprTree.SymbolNode(Symbol.MESSAGE_ASCII));

            // Same shape as the first pattern, with MESSAGE_ASCII delimiters in place of
            // MESSAGE_BOX.
            if (matcher.Match(tokenStream, expr).Count == 1)
                return true;

            // +=======================================================+
            // |       Location Not Empty - Negative Adjust            |
            // +=======================================================+

            expr = new ExprTree.SelectList(
                    new ExprTree.RepeatMatch(new ExprTree.SymbolNode(Symbol.MESSAGE_HEADER)),
                    new ExprTree.GrammarNode(Grammar.MessageGrammer),
                    new ExprTree.RepeatMatch(new ExprTree.SymbolNode(Symbol.BANG), 0, 1),
                    new ExprTree.RepeatMatch(new ExprTree.SymbolNode(Symbol.MESSAGE_HEADER)));

            // Third shape: both delimiters are RepeatMatch wrappers around MESSAGE_HEADER with no
            // explicit bounds.
            if (matcher.Match(tokenStream, expr).Count == 1)
                return true;

            return false;
        }
    }

    public class MenuRecognizer : IRecognizer
    {
        /// <summary>
        /// Three gates run in sequence, and each returns false when it fails: a menu keyword, at
        /// least one list-item match, and at least one prompt match.
        /// </summary>
        public bool IsScreenType(TokenStream tokenStream)
        {
            // the grammer should match one or more words below
            // RF||                               Main Menu            |
            GrammarMatcher grammarMatcher = new GrammarMatcher();
            grammarMatcher.Match(tokenStream, Grammar.MenuGrammer);
            if (grammarMatcher.FoundMatches == 0) return false;

            // detect lists
            //
            ExprTree.ExprNode expr1 = new ExprTree.SymbolNode(Symbol.DOT);
            // expr1 is a DOT node with a one- or two-digit regex as its left child and repeated
            // word regexes as its right child, a layout such as "12. Putaway".
            expr1.Left = new ExprTree.RegexNode("\\d\\d?");
            expr1.Right = new ExprTree.RepeatMatch(new ExprTree.RegexNode("[\\w]+"));

            // The same digits-then-words sequence without the dot, joined by AndExpr.
            ExprTree.ExprNode expr2 = new ExprTree.AndExpr(new ExprTree.RegexNode("\\d\\d?"), new ExprTree.RepeatMatch(new ExprTree.RegexNode("[\\w]+")));

            ExprTree.ExprNode expr3 = new ExprTree.SymbolNode(Symbol.RIGHT_PAREN);
            // A single word-character regex to the left of RIGHT_PAREN, with repeated words to its
            // right.
            expr3.Left = new ExprTree.RegexNode("\\w");
            expr3.Right = new ExprTree.RepeatMatch(new ExprTree.RegexNode("[\\w]+"));

            // Any one of the three item shapes is enough.
            ExprTree.ExprNode expr = new ExprTree.SelectChoice(expr1, expr2, expr3);
            StreamMatcher matcher = new StreamMatcher();
            // Zero item matches means no list items were found, so the screen is not a menu.
            if (matcher.Match(tokenStream, expr).Count == 0) return false;

            // detect prompt
            //
            ExprTree.ExprNode pattern1 = new ExprTree.SymbolNode(Symbol.EQUAL);
            // Prompt form one: an EQUAL node with a GT node as its right child.
            pattern1.Right = new ExprTree.SymbolNode(Symbol.GT);

            // The other prompt forms are the label Choice followed by a colon, the label pair
            // ENTER OPTION, and the label pair PROGRAM DIAGNOSTICS.
            ExprTree.ExprNode pattern2 =
                new ExprTree.AndExpr(new ExprTree.LabelNode("Choice"), new ExprTree.SymbolNode(Symbol.COLON));

            ExprTree.ExprNode pattern3 =
                 new ExprTree.AndExpr(new ExprTree.LabelNode("ENTER"), new ExprTree.LabelNode("OPTION"));

            ExprTree.ExprNode pattern4 =
                new ExprTree.AndExpr(new ExprTree.LabelNode("PROGRAM"), new ExprTree.LabelNode("DIAGNOSTICS"));

            // choice: ___ or Choice:_____
            ExprTree.ExprNode pattern = new ExprTree.SelectChoice(pattern1, pattern2, pattern3, pattern4);
            matcher = new StreamMatcher();
            // A fresh StreamMatcher runs the prompt pass, and only whether any match exists
            // matters, not how many.
            if (matcher.Match(tokenStream, pattern).Count == 0) return false;

            return true;
        }
    }

    public class SignOnRecognizer : IRecognizer
    {
        /// <summary>
        /// Requires at least one sign-on keyword, then a user word (User or Username) and a
        /// password word (Password or Passwd).
        /// </summary>
        public bool IsScreenType(TokenStream tokenStream)
        {
            // a typical signon form will look something like this:
            // Warehouse ID:
            // Username:
            // Password :
            // commands: F3+Enter to Safely End confirmation  
            // [              |                                         ]
            // [              |                                         ]
            //********************************************************************************
            // it will contain words like warehouse, user and passwd
            var grammar = Grammar.SignOnGrammar;
            // The grammar is static and shared, so its hit counts are cleared first. Otherwise
            // counts left from earlier calls would be included in the checks below.
            grammar.ClearHits();
            var grammarMatcher = new GrammarMatcher();
            grammarMatcher.Match(tokenStream, grammar);
            if (grammarMatcher.FoundMatches == 0) return false;

            // both user and passwd must be present
            if (grammar.HitCount("User") == 0 && grammar.HitCount("Username") == 0)
                return false;

            // HitCount upper-cases its key just as Match does, so these lookups succeed however
            // the words were cased on screen.
            if (grammar.HitCount("Password") == 0 && grammar.HitCount("Passwd") == 0)
                return false;

            var streamMatcher = new StreamMatcher();

            ExprTree.SymbolGroup grp = new ExprTree.SymbolGroup(Symbol.FIELD);

            streamMatcher.Match(tokenStream, grp);

            var fieldCount = grp.Matches;

            return true;
        }
    }

    public class InputRecognizer : IRecognizer
    {
        /// <summary>
        /// Accepts when an input keyword appears and at least one FIELD symbol group is found.
        /// </summary>
        public bool IsScreenType(TokenStream tokenStream)
        {
            // how to detect fields?
            //  Container: ___________    or    Container:___________

            var grammarMatcher = new GrammarMatcher();
            grammarMatcher.Match(tokenStream, Grammar.InputGrammar);
            if (grammarMatcher.FoundMatches == 0) return false;

            var streamMatcher = new StreamMatcher();

            ExprTree.SymbolGroup grp = new ExprTree.SymbolGroup(Symbol.FIELD);

            streamMatcher.Match(tokenStream, grp);

            // grp.Matches is read after the StreamMatcher pass over grp. Zero means there is no
            // entry field, which rules out an input screen even when keywords are present.
            if (grp.Matches == 0) return false;

            return true;
        }
    }

    public class PartialScreenRecognizer : IRecognizer
    {
        /// <summary>
        /// The last recognizer before Default: it returns true when NullTextMatcher reports any
        /// match on the stream.
        /// </summary>
        public bool IsScreenType(TokenStream tokenStream)
        {
            var nullTextMatcher = new NullTextMatcher();
            nullTextMatcher.Match(tokenStream);
            if (nullTextMatcher.FoundMatches == 0) return false;
            return true;
        }
    }
}
