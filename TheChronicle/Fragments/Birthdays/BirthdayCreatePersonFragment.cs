/*
 * Collects a new person's birth data on one screen (first and last name, gender, birth date and
 * time, a birthplace picked in a map activity, a cropped profile photo and rich-text notes) and
 * hands it to a listener as a PersonInfo. OnCreateView finds the views, sets up the date picker,
 * wires the click and change handlers and registers three activity-result launchers whose
 * callbacks write into the tmp fields. Whenever both a birthday and a location are known,
 * SetTimeZone derives the birth zone's offset for that moment, and the hour wheel offers a manual
 * offset instead. The save handler validates the fields, copies the cropped photo into internal
 * storage under a generated name, raises OnSendAddPersonEvent and pops the back stack. OnDestroy
 * restores the toolbar listener, deletes the file at tmpImageUri and unpins the screen
 * orientation.
 */
using Afk.ZoneInfo;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Locations;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.Activity.Result.Contract;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using CN.Refactor.ColorDialogLib;
using Java.Util;
using TheArtOfDev.Edmodo.Cropper;
using TheChronicle.Activities;
using TheChronicle.Helpers;
using TheChronicle.Models;
using Android.Util;
using AndroidX.Activity.Result;
using Dhaval2404.ImagePicker;
using Florent37.SingleDateAndTimePickerLib;
using GeoTimeZone;
using Google.Android.Material.FloatingActionButton;
using DE.Hdodenhof.CircleImageViewLib;
using Info.Hoang8f.Android.Segmented;
using Unidecode.NET;
using Java.IO;
using TheChronicle.Observers;
using TheChronicle.MRichEditor;
using System;
using System.Text;
using Com.Github.Shchurov;
using static Com.Github.Shchurov.HorizontalWheelView;
using AndroidX.Fragment.App;
using static TheChronicle.Helpers.ExtMethods;
using DateTime = System.DateTime;
using Uri = Android.Net.Uri;
using Fragment = AndroidX.Fragment.App.Fragment;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
using Java.Nio.Channels;

namespace TheChronicle.Fragments.Birthdays
{
    /// <summary>
    /// Acts as the date picker's change listener (OnDateChanged) and as the wheel's IListener
    /// (OnRotationChanged, OnScrollStateChanged), so both widgets call straight into this fragment.
    /// </summary>
    public class BirthdayCreatePersonFragment : Fragment, SingleDateAndTimePicker.IOnDateChangedListener, IListener
    {
        /// <summary>
        /// The hosting activity, cast once in OnCreateView; intents, dialogs, the action bar and
        /// the orientation lock all go through it, so it must be an AppCompatActivity.
        /// </summary>
        AppCompatActivity activity;
        public delegate void AddPerson(PersonInfo person);
        /// <summary>
        /// Raised once for each successful save with the new PersonInfo; the null-conditional call
        /// lets a save with no subscriber still close the screen.
        /// </summary>
        public event AddPerson OnSendAddPersonEvent;
        Toolbar mToolbar;
        HorizontalWheelView horizontalWheelView;

        /// <summary>
        /// All three launchers are registered in OnCreateView, and each result callback only
        /// updates tmp fields and labels.
        /// </summary>
        private ActivityResultLauncher gMapsActivityResultLauncher;
        private ActivityResultLauncher cropImageActivityResultLauncher;
        private ActivityResultLauncher textEditorActivityResultLauncher;
        // input
        DateTime tmpBirthday = DateTime.MinValue;
        bool tmpIsBirthTimeUnknown = false;
        bool tmpIsMale = false;
        /// <summary>
        /// Path of the current cropped photo in the cache; HandleCropedImage deletes the previous
        /// file before replacing it, and OnDestroy deletes the file it names.
        /// </summary>
        Uri tmpImageUri = null;
        Location tmpLocation = null;
        string tmpLocality = null;
        /// <summary>
        /// Offset in hours worked out by SetTimeZone, and may be fractional, such as 5.5; it is
        /// used at save unless the manual checkbox is ticked, in which case the wheel's string is
        /// parsed instead.
        /// </summary>
        double tmpTimeZoneOffset = 0;
        string tmpCustomTimeZoneOffset = null;
        /// <summary>
        /// HTML returned by RichEditorActivity; it is sent back into the editor on the next open so
        /// earlier notes can be edited.
        /// </summary>
        string tmpNotesHtml = null;

        // কন্ট্রোলস
        CircleImageView profile_image;
        SingleDateAndTimePicker singleDateAndTimePicker;
        EditText editTextPersonFirstName, editTextPersonLastName;
        TextView txtFindBirthplace, txtTitleTimeZoneOffset, txtTimeZoneOffsetAuto, txtTimeZoneOffsetManual;
        LinearLayout horizontal_wheel_view_container;
        CheckBox check_box_birthtime_unknown, check_box_set_tz_offset_manual;
        SegmentedGroup gender_segmented_group;
        ImageView iv_textIndicator;


        public BirthdayCreatePersonFragment()
        {
            // Retains the object on orientation change.
            RetainInstance = true;
        }

        /// <summary>
        /// The order matters: views are found before options and handlers are set, and tmpBirthday
        /// gets a default here, so a birthday is present from the start and only the location gates
        /// SetTimeZone.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View contentView = inflater.Inflate(Resource.Layout.activity_birthday_create_person, container, false);

            activity = Activity as AppCompatActivity;

            // Lock the current orientation
            var mode = (int)Resources.Configuration.Orientation;
            // The display rotation is used rather than the configuration orientation alone,
            // because it tells normal and reverse orientations apart.
            var display = Context.GetSystemService(Context.WindowService).JavaCast<IWindowManager>().DefaultDisplay;
            var rotation = display.Rotation;
            // Rotation is mapped to the matching ScreenOrientation; the default branch covers
            // Rotation270. This pins the current orientation so the screen is not recreated while
            // data is being entered. OnDestroy sets it back to Unspecified.
            switch (rotation)
            {
                case SurfaceOrientation.Rotation0: mode = (int)ScreenOrientation.Portrait; break;
                case SurfaceOrientation.Rotation90: mode = (int)ScreenOrientation.Landscape; break;
                case SurfaceOrientation.Rotation180: mode = (int)ScreenOrientation.ReversePortrait; break;
                default: mode = (int)ScreenOrientation.ReverseLandscape; break;
            }
            activity.RequestedOrientation = (ScreenOrientation)mode;

            // The toolbar belongs to the hosting activity's layout, not to this fragment's view;
            // its navigation listener is swapped here and swapped back in OnDestroy.
            mToolbar = Activity.FindViewById<Toolbar>(Resource.Id.toolbar);
            if (mToolbar != null)
            {
                mToolbar.SetNavigationOnClickListener(new MenuButtonClickListener(activity));
            }
            activity.SupportActionBar.SetHomeAsUpIndicator(0);

            // FindViewById
            var savePersonButton = contentView.FindViewById<Button>(Resource.Id.save_person_button);
            var editPhotoButton = contentView.FindViewById<FloatingActionButton>(Resource.Id.edit_photo_button);
            var findBirthPlaceButton = contentView.FindViewById<ImageButton>(Resource.Id.find_birthplace_button);
            horizontal_wheel_view_container = contentView.FindViewById<LinearLayout>(Resource.Id.horizontal_wheel_view_container);

            profile_image = contentView.FindViewById<CircleImageView>(Resource.Id.profile_image);
            singleDateAndTimePicker = contentView.FindViewById<SingleDateAndTimePicker>(Resource.Id.single_day_picker);

            horizontalWheelView = (HorizontalWheelView)contentView.FindViewById(Resource.Id.horizontal_wheel_view);

            gender_segmented_group = (SegmentedGroup)contentView.FindViewById(Resource.Id.gender_segmented_group);
            check_box_birthtime_unknown = (CheckBox)contentView.FindViewById(Resource.Id.check_box_birthtime_unknown);
            check_box_set_tz_offset_manual = (CheckBox)contentView.FindViewById(Resource.Id.check_box_set_tz_offset_manual);

            editTextPersonFirstName = contentView.FindViewById<EditText>(Resource.Id.edit_personFirstName);
            editTextPersonLastName = contentView.FindViewById<EditText>(Resource.Id.edit_personLastName);
            txtFindBirthplace = contentView.FindViewById<TextView>(Resource.Id.txt_find_birthplace);
            txtTitleTimeZoneOffset = contentView.FindViewById<TextView>(Resource.Id.txt_title_TimeZoneOffset);
            txtTimeZoneOffsetAuto = contentView.FindViewById<TextView>(Resource.Id.txt_TimeZoneOffsetAuto);
            txtTimeZoneOffsetManual = contentView.FindViewById<TextView>(Resource.Id.txt_TimeZoneOffsetManual);

            iv_textIndicator = contentView.FindViewById<ImageView>(Resource.Id.iv_textIndicator);
            iv_textIndicator.SetColorFilter(new Color(Color.ParseColor("#009688")));

            // Options
            singleDateAndTimePicker.SetCurved(false);
            singleDateAndTimePicker.SetCyclic(false);
            singleDateAndTimePicker.SetDisplayDays(false);
            singleDateAndTimePicker.SetDisplayMonths(true);
            singleDateAndTimePicker.SetDisplayYears(true);
            singleDateAndTimePicker.SetDisplayDaysOfMonth(true);

            // default birthday
            var defaultBirthday = DateTime.Now.AddYears(-20);
            // Keeps the date from twenty years before today but sets the time to 12:00:00, so the
            // picker and tmpBirthday start from the same noon value.
            defaultBirthday = new DateTime(defaultBirthday.Year, defaultBirthday.Month, defaultBirthday.Day, 12, 0, 0);
            singleDateAndTimePicker.SetDefaultDate(defaultBirthday.DateTimeToNativeDate());
            tmpBirthday = defaultBirthday;
            // max Birthday
            singleDateAndTimePicker.MaxDate = DateTime.Now.DateTimeToNativeDate();

            singleDateAndTimePicker.SetMustBeOnFuture(false);
            singleDateAndTimePicker.SetVisibleItemCount(4);

            // Events
            contentView.FindViewById(Resource.Id.btn_notes).Click += Notes_Click;
            savePersonButton.Click += SavePersonButtonClick;
            editPhotoButton.Click += EditPhotoButtonClick;
            findBirthPlaceButton.Click += Find_birthplace_button_Click;
            txtFindBirthplace.Click += Find_birthplace_button_Click;
            gender_segmented_group.CheckedChange += RadioBtn_OnCheckedChanged;
            check_box_birthtime_unknown.CheckedChange += BirthTimeUnknown_CheckedChange;
            check_box_set_tz_offset_manual.CheckedChange += SetTimeZoneOffsetManually_CheckedChange;

            // CheckedChange fires only on later changes, so the gender preselected in the layout
            // has to be read here once.
            int radioBtnId = gender_segmented_group.CheckedRadioButtonId;
            SetGenderByRadioBtnId(radioBtnId);

            singleDateAndTimePicker.AddOnDateChangedListener(this);

            horizontalWheelView.SetListener(this);

            //Create ActivityResultLauncher
            gMapsActivityResultLauncher = RegisterForActivityResult(new ActivityResultContracts.StartActivityForResult(), new GoogleMapsResult(UpdateBirthplaceLocation));
            cropImageActivityResultLauncher = RegisterForActivityResult(new ActivityResultContracts.StartActivityForResult(), new CropImageResult(HandleCropedImage));

            // The editor result arrives through an event rather than a delegate passed to the
            // constructor, and TextEditorResult_OnActivityResultEvent handles it.
            var textEditorResult = new TextEditorResult();
            textEditorResult.OnActivityResultEvent += TextEditorResult_OnActivityResultEvent;
            textEditorActivityResultLauncher = RegisterForActivityResult(new ActivityResultContracts.StartActivityForResult(), textEditorResult);

            return contentView;
        }

        // Notes texteditor click
        private void Notes_Click(object sender, System.EventArgs e)
        {
            // Notes that already exist go in as an extra, so the editor opens with the current
            // text and not an empty page.
            var intent = new Intent(activity, typeof(RichEditorActivity));
            if (!string.IsNullOrEmpty(tmpNotesHtml))
            {
                intent.PutExtra(RichEditorActivity.HtmlTextBundleKey, tmpNotesHtml);
            }

            textEditorActivityResultLauncher.Launch(intent);
        }

        private void TextEditorResult_OnActivityResultEvent(object sender, ActivityResult activityResult)
        {
            // A cancelled editor or a result with no data keeps the earlier notes unchanged.
            if (activityResult.ResultCode != (int)Result.Ok || activityResult.Data == null)
            {
                return;
            }

            tmpNotesHtml = activityResult.Data.GetStringExtra(RichEditorActivity.HtmlTextBundleKey);
            // The HTML is turned into spanned text to test for visible content, so markup that
            // holds only tags or whitespace hides the indicator icon.
            ISpanned notesSpan = tmpNotesHtml.FromHtml();

            iv_textIndicator.Visibility = string.IsNullOrWhiteSpace(notesSpan.ToString()) ? ViewStates.Invisible : ViewStates.Visible;
        }

        /// <summary>
        /// Every wheel movement recomputes the manual offset, so the label follows the wheel as it
        /// turns.
        /// </summary>
        public void OnRotationChanged(double radians)
        {
            UpdateUi();
        }

        /// <summary>
        /// The wheel's scroll state is not needed, but the interface requires the method.
        /// </summary>
        public void OnScrollStateChanged(int state)
        {

        }

        /// <summary>
        /// Runs UpdateUi once so the manual offset label shows the wheel's starting position before
        /// any rotation.
        /// </summary>
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            UpdateUi();
        }

        /// <summary>
        /// The wheel angle becomes an index from 0 to 39 into Constants.TimeZones. At angle 0 the
        /// step is 0 + 15 = 15, so index 15; one step back from -15 steps gives -1, which FloorMod
        /// wraps to 39, and 41 wraps to 1.
        /// </summary>
        void UpdateUi()
        {
            int timeZoneIndex;

            // compute the direction angle of the wheel
            double wheelStep = Math.Round(horizontalWheelView.RadiansAngle / 0.15707963267948966) + 15d;

            timeZoneIndex = FloorMod(wheelStep, 40d);
            // Unlike C#'s % operator, which gives -1 for -1 % 40, this floor-based modulo keeps
            // negative inputs inside 0 to 39.
            static int FloorMod(in double x, double y)
            {
                return (int)(x - y * Math.Floor(x / y));
            }

            tmpCustomTimeZoneOffset = Constants.TimeZones[timeZoneIndex];

            txtTimeZoneOffsetManual.Text = "GMT " + tmpCustomTimeZoneOffset;
        }

        private void Find_birthplace_button_Click(object sender, System.EventArgs e)
        {
            // Opens the map screen; the chosen place comes back through
            // gMapsActivityResultLauncher to UpdateBirthplaceLocation.
            var intent = new Intent(activity, typeof(GMap));
            gMapsActivityResultLauncher.Launch(intent);
        }

        private void BirthTimeUnknown_CheckedChange(object sender, CheckBox.CheckedChangeEventArgs e)
        {
            // Only the hour and minute wheels are hidden; tmpBirthday keeps the last picked time,
            // 12:00 by default, and the flag is stored in PersonInfo at save.
            tmpIsBirthTimeUnknown = e.IsChecked;
            singleDateAndTimePicker.SetDisplayHours(!tmpIsBirthTimeUnknown);
            singleDateAndTimePicker.SetDisplayMinutes(!tmpIsBirthTimeUnknown);
        }

        /// <summary>Set time zone offset manually </summary>
        private void SetTimeZoneOffsetManually_CheckedChange(object sender, CheckBox.CheckedChangeEventArgs e)
        {
            // Only switches which offset is shown; no offset is recomputed here, and at save the
            // checkbox state decides which value is used.
            if (e.IsChecked)
            {
                horizontal_wheel_view_container.Visibility = ViewStates.Visible;
                txtTimeZoneOffsetAuto.Visibility = ViewStates.Gone;
            }
            else
            {
                horizontal_wheel_view_container.Visibility = ViewStates.Gone;
                txtTimeZoneOffsetAuto.Visibility = ViewStates.Visible;
            }
        }

        private void RadioBtn_OnCheckedChanged(object sender, RadioGroup.CheckedChangeEventArgs e)
        {
            int radioBtnId = e.CheckedId;
            SetGenderByRadioBtnId(radioBtnId);
        }

        // Set gender by radioBtnId
        void SetGenderByRadioBtnId(int radioBtnId)
        {
            // Any id other than radio_male, including -1 for nothing checked, stores false; the
            // save handler rejects -1 on its own.
            tmpIsMale = Resource.Id.radio_male == radioBtnId ? true : false;
        }

        private void HandleCropedImage(Uri fileUri)
        {
            // Only the Uri's path is used; if no file exists there, the result is ignored and the
            // previous photo stays.
            var imageFile = new Java.IO.File(fileUri.Path);
            if (!imageFile.Exists())
            {
                return;
            }

            // The previous cropped file is deleted before replacement, so at most one temporary
            // photo is tracked.
            DeleteFile(tmpImageUri);

            tmpImageUri = fileUri;
            Bitmap imageBitmap = BitmapFactory.DecodeFile(imageFile.AbsolutePath);
            profile_image.SetImageBitmap(imageBitmap);
        }

        // Location callback
        void UpdateBirthplaceLocation(Location location, string locationName)
        {
            tmpLocation = location;
            tmpLocality = locationName;
            // Hemisphere letters come from the sign, with zero counted as N or E; for example, a
            // latitude of -33.9 ends in "S". The locality is added only when the map returned a
            // name.
            txtFindBirthplace.Text = location.Latitude.LocationToString() + (location.Latitude >= 0 ? "N" : "S") + ", " + location.Longitude.LocationToString() + (location.Longitude >= 0 ? "E" : "W") + (tmpLocality != null ? ", " + tmpLocality : "");

            // Time zone offset
            SetTimeZone(tmpBirthday, location);
        }

        // Birthday callback
        public void OnDateChanged(string displayed, Date date)
        {
            // The offset is worked out again because daylight saving makes it depend on the date
            // as well as the place.
            tmpBirthday = date.NativeDateToDateTime();

            // Time zone offset
            SetTimeZone(tmpBirthday, tmpLocation);
        }

        /// <summary>
        /// Set time zone offset
        /// </summary>
        private void SetTimeZone(DateTime birthday, Location location)
        {
            // Nothing is computed until both inputs exist; the manual checkbox also stays as the
            // layout set it until this first succeeds.
            if (birthday == DateTime.MinValue || location == null)
            {
                return;
            }

            check_box_set_tz_offset_manual.Visibility = ViewStates.Visible;

            // Convert dateTime & location to timeZone & tzOffset
            var timeZone = TimeZoneLookup.GetTimeZone(location.Latitude, location.Longitude).Result;
            // The picked wall-clock time is copied with Local kind so that ToUniversalTime reads it
            // as local time in the birth zone. The difference from its universal form is the
            // offset. For example, 12:00 local in a +2 zone gives 10:00 universal, so the offset
            // is 2 hours.
            DateTime localBirthTime = new(birthday.Year, birthday.Month, birthday.Day, birthday.Hour, birthday.Minute, 0, DateTimeKind.Local);
            DateTime universalBirthTime = TzTimeInfo.GetZone(timeZone).ToUniversalTime(localBirthTime, false);
            // A positive result means the zone is ahead of universal time; half-hour zones give
            // values such as 5.5.
            tmpTimeZoneOffset = (localBirthTime - universalBirthTime).TotalHours;

            txtTimeZoneOffsetAuto.Text = "GMT " + tmpTimeZoneOffset.UTC_To_String();

            txtTitleTimeZoneOffset.Visibility = ViewStates.Visible;
            txtTimeZoneOffsetAuto.Visibility = ViewStates.Visible;
        }

        /// <summary>Image saver in the internal storage</summary>
        /// <param name="imageUri">The source image path</param>
        /// <param name="imageFileName">The destine image file name</param>
        private void ImageSaver(Uri imageUri, string imageFileName)
        {
            // When no photo was cropped there is nothing to copy, and the method returns without
            // touching storage.
            if (imageUri == null)
            {
                return;
            }

            var imageDir = "Pictures";
            // The Pictures folder sits in the app's private files directory; Mkdir creates that
            // single level if it is missing.
            File directory = new File(Context.FilesDir + "/" + imageDir);
            if (!directory.Exists())
            {
                directory.Mkdir();
            }

            var sourceFile = new File(imageUri.Path);
            CopyFile(sourceFile, new File(directory.Path, imageFileName));
            // The source is removed only after the copy succeeded, because CopyFile throws on IO
            // errors.
            sourceFile.Delete();
        }

        private void CopyFile(File sourceFile, File destFile)
        {
            try
            {
                // A missing source does nothing; an IOException removes the partial copy and is
                // passed on to the caller.
                if (!sourceFile.Exists())
                {
                    return;
                }

                FileChannel sourceChannel = null;
                FileChannel destChannel = null;

                sourceChannel = new FileInputStream(sourceFile).Channel;
                destChannel = new FileOutputStream(destFile).Channel;
                if (destChannel != null && sourceChannel != null)
                {
                    // The whole source is copied from position 0 for its full size in one channel
                    // transfer.
                    destChannel.TransferFrom(sourceChannel, 0, sourceChannel.Size());
                }

                sourceChannel?.Close();
                destChannel?.Close();
            }
            catch (IOException)
            {
                destFile.Delete();
                throw;
            }
        }

        /// <summary>
        /// Delete a file
        /// </summary>
        private void DeleteFile(Uri cacheImageUri)
        {
            // A null or empty Uri means no file was ever set, so there is nothing to delete.
            if (cacheImageUri == null || cacheImageUri.Equals(Uri.Empty))
            {
                return;
            }

            var cacheImageFile = new File(cacheImageUri.Path);
            cacheImageFile.Delete();
        }

        void GetListOfFilesFolder(string path)
        {
            File[] files = new File(path).ListFiles();

            for (int i = 0; i < files.Length; i++)
            {
                Log.Debug("Files", "FileName:" + files[i].Name);
            }
        }

        private void EditPhotoButtonClick(object sender, System.EventArgs e)
        {
            // The cropper is limited to a fixed aspect ratio with an oval shape, at least 100 by
            // 100 pixels, and its output is resized to fit inside 500 by 500; the result returns
            // through cropImageActivityResultLauncher.
            Intent intent = CropImage.Activity()
                                    .SetMinCropResultSize(100, 100)
                                    .SetRequestedSize(500, 500, CropImageView.RequestSizeOptions.ResizeInside)
                                    .SetFixAspectRatio(true)
                                    .SetAllowFlipping(false)
                                    .SetCropShape(CropImageView.CropShape.Oval)
                                    .GetIntent(activity);
            cropImageActivityResultLauncher.Launch(intent);
        }

        /// <summary>
        /// Every missing field is gathered into one message with a "- name" line each, so a blank
        /// first name and no birthplace together show two lines in one dialog and the save stops.
        /// </summary>
        private void SavePersonButtonClick(object sender, System.EventArgs e)
        {
            StringBuilder inputErr = new();
            if (string.IsNullOrEmpty(editTextPersonFirstName.Text))
            {
                inputErr.AppendFormat("- {0}\n", GetString(Resource.String.first_name));
            }
            if (tmpLocation == null)
            {
                inputErr.AppendFormat("- {0}\n", GetString(Resource.String.birth_place));
            }
            if (tmpBirthday == DateTime.MinValue)
            {
                inputErr.AppendFormat("- {0}\n", GetString(Resource.String.birth_date));
            }
            if (gender_segmented_group.CheckedRadioButtonId == -1)
            {
                inputErr.AppendFormat("- {0}\n", GetString(Resource.String.gender));
            }
            if (inputErr.Length > 0)
            {
                ShowPromptDialog(activity, inputErr.ToString());
                return;
            }

            // prepare file name to storage
            string imageFileName = string.Format(
                "{0}_{1}_{2}.jpg",
                editTextPersonFirstName.Text.Replace(" ", "_").Unidecode().RemoveSpecialCharacters().ToLower(), tmpBirthday.ToString("yyyy_MM_dd"), Guid.NewGuid());

            try
            {
                // An IOException while copying shows its message and ends the save before the
                // event is raised, so the screen stays open with its input.
                ImageSaver(tmpImageUri, imageFileName);
            }
            catch (IOException ex)
            {
                ShowPromptDialog(activity, ex.Message ?? "");
                return;
            }

            // The automatic offset is the default; the wheel's string is parsed to hours only when
            // the manual checkbox is ticked at save time.
            var tz = tmpTimeZoneOffset;
            if (check_box_set_tz_offset_manual.Checked)
            {
                tz = tmpCustomTimeZoneOffset.GetDoubleTimeZoneFromString();
            }

            // The file name passed here is the one just generated, and a missing locality is
            // stored as an empty string rather than null.
            var person = new PersonInfo(
                0,
                editTextPersonFirstName.Text,
                editTextPersonLastName.Text,
                tmpBirthday,
                tmpIsBirthTimeUnknown,
                tz,
                tmpLocation.Latitude,
                tmpLocation.Longitude,
                tmpLocality ?? "",
                tmpIsMale,
                imageFileName,
                tmpNotesHtml
            );

            OnSendAddPersonEvent?.Invoke(person);
            // After the listener has the person, the fragment removes itself by popping the back
            // stack at once.
            Activity?.SupportFragmentManager?.PopBackStackImmediate();
        }

        /// <summary>
        /// Shows the given message in an error dialog whose Ok button only closes it.
        /// </summary>
        private void ShowPromptDialog(Activity activity, string message)
        {
            new PromptDialog(activity)
                .SetDialogType(PromptDialogTypes.Wrong)
                .SetAnimationEnable(true)
                .SetTitleText(activity.GetString(Resource.String.error))
                .SetContentText(message)
                .SetPositiveListener("Ok", new AlertDialogOnButtonClick())
                .Show();
        }

        /// <summary>
        /// Java listener object whose only task is to dismiss the dialog it is attached to.
        /// </summary>
        private class AlertDialogOnButtonClick : Java.Lang.Object, PromptDialog.IOnPositiveListener
        {
            public void OnClick(PromptDialog dialog)
            {
                dialog.Dismiss();
            }
        }

        /// <summary>
        /// Once a save has copied the photo, ImageSaver has already deleted the cached file, so the
        /// delete here only removes a photo that was never saved; then the orientation lock from
        /// OnCreateView is released.
        /// </summary>
        public override void OnDestroy()
        {
            if (mToolbar != null)
            {
                mToolbar.SetNavigationOnClickListener(new MenuClickListener(activity));
            }
            DeleteFile(tmpImageUri);
            activity.RequestedOrientation = ScreenOrientation.Unspecified;
            base.OnDestroy();
        }
    }
}
