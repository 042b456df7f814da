/*
 * Passes every activity result to OnActivityResultEvent subscribers without filtering, so they
 * must check the result code; an object that is not an ActivityResult arrives as null.
 */
using System;
using AndroidX.Activity.Result;
using Java.Lang;

namespace TheChronicle.Observers
{
	public class TextEditorResult : Java.Lang.Object, IActivityResultCallback
	{
		public event EventHandler<ActivityResult> OnActivityResultEvent;
		public void OnActivityResult(Java.Lang.Object requestResult)
		{
			OnActivityResultEvent?.Invoke(this, requestResult as ActivityResult);
		}
	}
}
