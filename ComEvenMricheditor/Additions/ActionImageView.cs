// The library's com.even.mricheditor.ui.ActionImageView, which the generated binding lacks: an image button of one editor
// action, running it on the editor (Command) and coloured by whether the action is active at the cursor.
using System;
using Android.Content;
using Android.Widget;
using AndroidX.Core.Content;

namespace Com.Even.Mricheditor.UI
{
    public class ActionImageView : ImageView
    {
        public ActionImageView(Context context) : base(context) { }

        public ActionType ActionType { get; set; }
        public RichEditorAction RichEditorAction { get; set; }
        public int ActivatedColor { get; set; }
        public int DeactivatedColor { get; set; }

        public void Command()
        {
            var a = RichEditorAction;
            if (a == null || ActionType == null) return;
            var commands = new (ActionType type, Action run)[] {
                (ActionType.Bold, a.Bold), (ActionType.Italic, a.Italic), (ActionType.Underline, a.Underline),
                (ActionType.Subscript, a.Subscript), (ActionType.Superscript, a.Superscript), (ActionType.Strikethrough, a.Strikethrough),
                (ActionType.Normal, a.FormatPara), (ActionType.H1, a.FormatH1), (ActionType.H2, a.FormatH2), (ActionType.H3, a.FormatH3),
                (ActionType.H4, a.FormatH4), (ActionType.H5, a.FormatH5), (ActionType.H6, a.FormatH6),
                (ActionType.JustifyLeft, a.JustifyLeft), (ActionType.JustifyCenter, a.JustifyCenter), (ActionType.JustifyRight, a.JustifyRight),
                (ActionType.JustifyFull, a.JustifyFull), (ActionType.Ordered, a.InsertOrderedList), (ActionType.Unordered, a.InsertUnorderedList),
                (ActionType.Indent, a.Indent), (ActionType.Outdent, a.Outdent), (ActionType.Line, a.InsertHorizontalRule),
                (ActionType.BlockQuote, a.FormatBlockquote), (ActionType.BlockCode, a.FormatBlockCode), (ActionType.CodeView, a.CodeView) };
            foreach (var (type, run) in commands)
                if (type == ActionType) { run(); return; }
        }

        // The editor reports a style at the cursor: "true"/"false" for this button's action colours it.
        public void NotifyFontStyleChange(ActionType type, string value)
        {
            if (type != ActionType || !bool.TryParse(value, out bool active)) return;
            SetColorFilter(new Android.Graphics.Color(ContextCompat.GetColor(Context, active ? ActivatedColor : DeactivatedColor)));
        }
    }
}
