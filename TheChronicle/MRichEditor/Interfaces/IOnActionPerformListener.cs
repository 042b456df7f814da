/*
 * Callback that receives a rich-editor ActionType plus any number of string values.
 */
using Com.Even.Mricheditor;

namespace TheChronicle.MRichEditor.Interfaces
{
    public interface IOnActionPerformListener
    {
        void OnActionPerform(ActionType type, params string[] values);
    }
}
