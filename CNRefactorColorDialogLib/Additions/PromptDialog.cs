// The library's PromptDialog, which the generated binding lacks: an alert dialog of the given type with a title, a message
// and one positive button that calls its listener.
using Android.Content;

namespace CN.Refactor.ColorDialogLib
{
    public class PromptDialog : Android.App.AlertDialog
    {
        public interface IOnPositiveListener : Android.Runtime.IJavaObject
        {
            void OnClick(PromptDialog dialog);
        }

        public PromptDialog(Context context) : base(context) { }

        public PromptDialogTypes DialogType { get; private set; }
        public bool AnimationEnable { get; private set; }

        public PromptDialog SetDialogType(PromptDialogTypes type) { DialogType = type; return this; }
        public PromptDialog SetAnimationEnable(bool enable) { AnimationEnable = enable; return this; }
        public PromptDialog SetTitleText(string text) { SetTitle(text); return this; }
        public PromptDialog SetContentText(string text) { SetMessage(text); return this; }

        public PromptDialog SetPositiveListener(string btnText, IOnPositiveListener l)
        {
            SetButton(Android.Content.DialogButtonType.Positive, btnText, (s, e) => l?.OnClick(this));
            return this;
        }
    }
}
