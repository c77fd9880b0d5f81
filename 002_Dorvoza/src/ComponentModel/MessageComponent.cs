/*
 * A message at a screen position with a severity, a title, its text, and Match, InsertMessage,
 * CopyValue and ReturnKey strings. ClassName maps the severity to a style class, and
 * GetDisplayValue returns the stored Value without reading the screen. The copy constructor copies
 * the message fields and styles, and CopyComponent builds a new instance through it.
 */
using Dorvoza.Screen;
namespace Dorvoza.ComponentModel
{
    public class MessageComponent : Component, IHtmlTag, IDisplayValue
    {
        public enum MsgType { Information, Warning, Error };

        public MessageComponent(int row, int col)
            : base(row, col)
        {
            // ValueRow and ValueCol start at the component's own position and can be changed
            // independently of it.
            ValueRow = row;
            ValueCol = col;
        }

        protected MessageComponent(MessageComponent messageComp)
            : base(messageComp.ScreenRow, messageComp.ScreenCol)
        {
            Type = messageComp.Type;
            InsertMessage = messageComp.InsertMessage;
            Match = messageComp.Match;
            Title = messageComp.Title;
            Value = messageComp.Value;
            CopyValue = messageComp.CopyValue;
            ReturnKey = messageComp.ReturnKey;

            Id = messageComp.Id;
            StyleClass = messageComp.StyleClass;
            Style = messageComp.Style;
        }

        public override IComponent CopyComponent()
        {
            return new MessageComponent(this);
        }

        /// <summary>
        /// A new message starts as Information, since that is the enum's first member.
        /// </summary>
        public MsgType Type { get; set; }
        public string InsertMessage { get; set; }
        public string Match { get; set; }
        public string Title { get; set; }
        public string Value { get; set; }
        public int ValueRow { get; set; }
        public int ValueCol { get; set; }
        public string CopyValue { get; set; }
        public string ReturnKey { get; set; }

        public string Id { get; set; }
        public string StyleClass { get; set; }
        public string Style { get; set; }
        public string CustomFontSize { get; set; }
        /// <summary>
        /// Each MsgType maps to "ModernMessage." plus a short suffix, so Warning gives
        /// "ModernMessage.warn". A Type outside the enum, such as one cast from an integer, gives
        /// null.
        /// </summary>
        public string ClassName {
            get
            {
                switch (Type)
                {
                    case MsgType.Information:
                        return "ModernMessage.info";
                    case MsgType.Warning:
                        return "ModernMessage.warn";
                    case MsgType.Error:
                        return "ModernMessage.error";
                    default:
                        return null;
                }
            }
        }

        public override string ToString()
        {
            return string.Format("Message: {0} - {1}", Type, Value);
        }

        public string GetDisplayValue(ScreenReader screenReader)
        {
            return Value;
        }
    }
}
