// Stands in for Mono.Android's Android.Widget views: text, buttons, images, layouts and pickers that keep their state and raise their events.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	public enum Orientation { Horizontal = 0, Vertical = 1 }

	public class TextView : View
	{
		string text = "";
		public TextView(Context context) : base(context) { }
		public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public event EventHandler<TextChangedEventArgs> TextChanged;

		// Setting the text, as on Android, tells the text watchers.
		public virtual string Text
		{
			get => text;
			set
			{
				text = value ?? "";
				TextChanged?.Invoke(this, new TextChangedEventArgs(text));
			}
		}
		/// <summary>
		/// Formatting is dropped: a styled sequence is stored as its plain ToString text and read
		/// back as a plain Java.Lang.String, whereas Android's TextView keeps the spans of the text
		/// it is given.
		/// </summary>
		public virtual Java.Lang.ICharSequence TextFormatted
		{
			get => new Java.Lang.String(Text);
			set => Text = value?.ToString();
		}
		public virtual string Hint { get; set; }
		public virtual GravityFlags Gravity { get; set; }
		public virtual float TextSize { get; set; } = 14;
		public Color CurrentTextColor { get; private set; } = new Color(unchecked((int)0xFF000000));
		public Typeface Typeface { get; private set; }
		public TypefaceStyle TypefaceStyle { get; private set; }
		public Drawable[] CompoundDrawables { get; private set; } = new Drawable[4];
		public virtual void SetTextColor(Color color) { CurrentTextColor = color; }
		public virtual void SetTextSize(ComplexUnitType unit, float size) { TextSize = TypedValue.ApplyDimension(unit, size, Resources?.DisplayMetrics); }
		public virtual void SetTypeface(Typeface tf, TypefaceStyle style) { Typeface = tf; TypefaceStyle = style; }
		public virtual void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom) { CompoundDrawables = new[] { left, top, right, bottom }; }
	}

	public class EditText : TextView
	{
		public EditText(Context context) : base(context) { }
		public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}

	public class Button : TextView
	{
		public Button(Context context) : base(context) { Clickable = true; }
		public Button(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }
	}

	public abstract class CompoundButton : Button
	{
		public class CheckedChangeEventArgs : EventArgs
		{
			public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
			public bool IsChecked { get; }
		}
		bool isChecked;
		protected CompoundButton(Context context) : base(context) { }
		protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public event EventHandler<CheckedChangeEventArgs> CheckedChange;
		public virtual bool Checked
		{
			get => isChecked;
			set
			{
				if (isChecked == value) return;
				isChecked = value;
				CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
				if (Parent is RadioGroup g && this is RadioButton) g.ChildChecked(this, value);
			}
		}
		public virtual void Toggle() { Checked = !Checked; }
		// A click toggles first, then tells the click listeners (CompoundButton.performClick).
		public override bool PerformClick() { Toggle(); return base.PerformClick() || true; }
	}

	public class CheckBox : CompoundButton
	{
		public CheckBox(Context context) : base(context) { }
		public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}

	public class RadioButton : CompoundButton
	{
		public RadioButton(Context context) : base(context) { }
		public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
		// A radio button is not unchecked by clicking it.
		public override void Toggle() { if (!Checked) Checked = true; }
	}

	public class ImageView : View
	{
		public ImageView(Context context) : base(context) { }
		public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public virtual Drawable Drawable { get; private set; }
		public int ImageResource => (Drawable as ResourceDrawable)?.ResourceId ?? 0;
		public Bitmap ImageBitmap => (Drawable as BitmapDrawable)?.Bitmap;
		public Color? ColorFilter { get; private set; }
		public virtual void SetImageResource(int resId) { Drawable = resId == 0 ? null : new ResourceDrawable(resId); }
		public virtual void SetImageBitmap(Bitmap bm) { Drawable = bm == null ? null : new BitmapDrawable(bm); }
		public void SetColorFilter(Color color) { ColorFilter = color; }
		/// <summary>
		/// The PorterDuff mode is ignored and only the colour is kept, whereas Android's ImageView
		/// applies the colour using that mode.
		/// </summary>
		public void SetColorFilter(Color color, PorterDuff.Mode mode) { ColorFilter = color; }
	}

	public class ImageButton : ImageView
	{
		public ImageButton(Context context) : base(context) { Clickable = true; }
		public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }
	}

	public class FrameLayout : ViewGroup
	{
		public FrameLayout(Context context) : base(context) { }
		public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}

	public class RelativeLayout : ViewGroup
	{
		public RelativeLayout(Context context) : base(context) { }
		public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}

	public class LinearLayout : ViewGroup
	{
		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height) { }
			public GravityFlags Gravity { get; set; } = (GravityFlags)(-1);
		}
		public LinearLayout(Context context) : base(context) { }
		public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public virtual Orientation Orientation { get; set; }
		public GravityFlags Gravity { get; private set; }
		public virtual void SetGravity(GravityFlags gravity) { Gravity = gravity; }
		protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams()
			=> Orientation == Orientation.Horizontal ? new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent) : new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
	}

	public class RadioGroup : LinearLayout
	{
		public class CheckedChangeEventArgs : EventArgs
		{
			public CheckedChangeEventArgs(int checkedId) { CheckedId = checkedId; }
			public int CheckedId { get; }
		}
		bool protect;
		public RadioGroup(Context context) : base(context) { Orientation = Orientation.Vertical; }
		public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs) { Orientation = Orientation.Vertical; }

		public event EventHandler<CheckedChangeEventArgs> CheckedChange;
		public virtual int CheckedRadioButtonId { get; private set; } = -1;

		public virtual void Check(int id)
		{
			if (id != -1 && id == CheckedRadioButtonId) return;
			if (id != -1 && FindChild(id) is CompoundButton b) { b.Checked = true; return; }
			ChildChecked(null, false);
		}

		// One checked button at a time: the others are unchecked, then CheckedChange is raised.
		internal void ChildChecked(CompoundButton button, bool isChecked)
		{
			if (protect) return;
			if (button != null && !isChecked) { if (button.Id == CheckedRadioButtonId) CheckedRadioButtonId = -1; return; }
			protect = true;
			for (int i = 0; i < ChildCount; i++) if (GetChildAt(i) is RadioButton r && r != button) r.Checked = false;
			protect = false;
			int id = button?.Id ?? -1;
			if (id == CheckedRadioButtonId) return;
			CheckedRadioButtonId = id;
			CheckedChange?.Invoke(this, new CheckedChangeEventArgs(id));
		}
		/// <summary>
		/// Only direct children are searched, unlike Android's RadioGroup, which finds the id with
		/// findViewById among all descendants.
		/// </summary>
		View FindChild(int id) { for (int i = 0; i < ChildCount; i++) if (GetChildAt(i).Id == id) return GetChildAt(i); return null; }
		public override void AddView(View child, int index)
		{
			base.AddView(child, index);
			if (child is RadioButton r && r.Checked) ChildChecked(r, true);
		}
	}

	public class DatePicker : FrameLayout
	{
		public DatePicker(Context context) : base(context) { var t = DateTime.Today; UpdateDate(t.Year, t.Month - 1, t.Day); }
		public DatePicker(Context context, IAttributeSet attrs) : this(context) { }
		public int Year { get; private set; }
		// 0-based, as java.util.Calendar.
		public int Month { get; private set; }
		public int DayOfMonth { get; private set; }
		public void UpdateDate(int year, int month, int dayOfMonth) { Year = year; Month = month; DayOfMonth = dayOfMonth; }
	}

	public class TimePicker : FrameLayout
	{
		public TimePicker(Context context) : base(context) { Hour = DateTime.Now.Hour; Minute = DateTime.Now.Minute; }
		public TimePicker(Context context, IAttributeSet attrs) : this(context) { }
		public int Hour { get; set; }
		public int Minute { get; set; }
		/// <summary>
		/// Starts false whatever the device setting, unlike Android, where a new TimePicker follows
		/// the system's 24-hour preference.
		/// </summary>
		public bool Is24HourView { get; set; }
	}

	public enum ToastLength { Short = 0, Long = 1 }

	public class Toast : Java.Lang.Object
	{
		readonly string text;
		Toast(string text) { this.text = text; }
		/// <summary>
		/// Context and duration are ignored, and Show displays nothing: it only appends the text to
		/// AndroidHost.Device.Toasts.
		/// </summary>
		public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);
		public virtual void Show() { AndroidHost.Device.Toasts.Add(text); }
	}
}
