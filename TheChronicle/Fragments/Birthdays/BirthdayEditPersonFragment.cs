/*
 * Edits an existing person's birthday record. The person arrives as a parcelable argument and
 * fills the form, and each change is kept in tmp fields until the save button checks them and
 * passes a new PersonInfo to the BirthdayViewModel shared with the birthdays list. Birthplace,
 * profile picture and notes come back from a map, a cropper and a rich text editor through
 * activity result launchers registered in OnCreateView. The time zone offset is recomputed
 * whenever birthplace or birth date changes, unless one is picked by hand on a wheel. Screen
 * rotation is locked while the fragment lives and unlocked in OnDestroy, which also removes an
 * unsaved cropped picture.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Locations;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.Activity.Result.Contract;
using AndroidX.Fragment.App;
using AndroidX.Lifecycle;
using CN.Refactor.ColorDialogLib;
using DE.Hdodenhof.CircleImageViewLib;
using Florent37.SingleDateAndTimePickerLib;
using Google.Android.Material.FloatingActionButton;
using GeoTimeZone;
using Java.IO;
using Java.Lang;
using Java.Nio.Channels;
using Java.Util;
using TheArtOfDev.Edmodo.Cropper;
using Afk.ZoneInfo;
using TheChronicle.Activities;
using TheChronicle.DataAccessNative;
using TheChronicle.Helpers;
using TheChronicle.Models;
using TheChronicle.Models.Parcelables;
using TheChronicle.MRichEditor;
using TheChronicle.Observers;
using Unidecode.NET;

using AndroidX.Activity.Result;
using Java.Util.Concurrent;
using Activity = AndroidX.AppCompat.App.AppCompatActivity;
using Fragment = AndroidX.Fragment.App.Fragment;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
using Uri = Android.Net.Uri;
using Android.Graphics.Drawables;
using Google.Android.Material.Tabs;


using TheChronicle.FragmentCreator;
using Com.Github.Shchurov;
using Android.Graphics.Drawables.Shapes;
using Android.InputMethodServices;
using Info.Hoang8f.Android.Segmented;
using Android.Provider;

namespace TheChronicle.Fragments.Birthdays
{
    /// <summary>
    /// The fragment listens to the date picker for birthday changes and to the horizontal wheel for
    /// the manual time zone offset.
    /// </summary>
    public class BirthdayEditPersonFragment : Fragment, SingleDateAndTimePicker.IOnDateChangedListener, HorizontalWheelView.IListener
    {
        internal const string REQUEST_KEY = "BirthdayEditPersonFragmentRequestKey";

        private Activity activity;

        private Toolbar mToolbar;
        private HorizontalWheelView horizontalWheelView;

        private ActivityResultLauncher gMapsActivityResultLauncher;
        private ActivityResultLauncher cropImageActivityResultLauncher;
        private ActivityResultLauncher textEditorActivityResultLauncher;

        /// <summary>
        /// Working copies of the edited values: SetDefaultValues seeds them from the person, the
        /// handlers change them, and they are read only when saving.
        /// </summary>
        private DateTime tmpBirthday;
        private bool tmpIsBirthTimeUnknown;
        private bool tmpIsMale;
        /// <summary>
        /// Cache path of the latest cropped picture, or null while the photo is unchanged; a newer
        /// crop deletes the previous file.
        /// </summary>
        private Uri tmpImageUri;
        private Location tmpLocation;
        private string tmpLocality;
        /// <summary>
        /// Offset in hours computed from birthplace and birth time, e.g. 3 for GMT+3 or 5.5 for a
        /// half-hour zone.
        /// </summary>
        private double tmpTimeZoneOffset;
        /// <summary>
        /// Entry of Constants.TimeZones chosen on the wheel; used instead of tmpTimeZoneOffset only
        /// when the manual checkbox is checked at save time.
        /// </summary>
        private string tmpCustomTimeZoneOffset;
        private string tmpNotesHtml;

        /// <summary>
        /// The person being edited; its Id and stored photo file name carry over into the saved
        /// record.
        /// </summary>
        private PersonInfo updatePersonInfo;

        CircleImageView profile_image;
        SingleDateAndTimePicker singleDateAndTimePicker;
        EditText editTextPersonFirstName, editTextPersonLastName;
        TextView txtFindBirthplace, txtTitleTimeZoneOffset, txtTimeZoneOffsetAuto, txtTimeZoneOffsetManual;

        LinearLayout horizontal_wheel_view_container;
        CheckBox check_box_birthtime_unknown, check_box_set_tz_offset_manual;

        SegmentedGroup gender_segmented_group;


        ImageView iv_textIndicator;
        /// <summary>
        /// Background load of the stored notes started in SetDefaultValues; saving waits for it to
        /// finish.
        /// </summary>
        Task notesLoading;

        BirthdayViewModel viewModel;


        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // A missing argument bundle is treated as a hard error, because every field of the
            // form is later filled from this person.
            if (Arguments is Bundle arguments)
            {
                var updatePersonInfoParceable = (PersonInfoParcelable)arguments.GetParcelable(nameof(PersonInfoParcelable));
                updatePersonInfo = updatePersonInfoParceable.Person;
            }
            else
            {
                throw new ArgumentNullException(nameof(updatePersonInfo), "Отсутсвует объект updatePersonInfo. Метод OnCreate/BirthdayEditPersonFragment");
            }

            var fragmentLocator = FragmentLocator.GetInstance();

            // Using the birthdays list fragment as the ViewModelStoreOwner returns the same
            // BirthdayViewModel instance that fragment holds, so UpdatePersonData changes the
            // list's own data.
            viewModel = new ViewModelProvider(fragmentLocator.GetFragment(FragmentEnumType.BirthdaysList)).Get(Class.FromType(typeof(BirthdayViewModel))) as BirthdayViewModel;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_edit_person_birthday_info, container, false);

            activity = (Activity)Activity as Activity;

            // блокируем поворот экрана
            var orientation = (int)activity.Resources.Configuration.Orientation;
            var rotation = Context.GetSystemService(Context.WindowService).JavaCast<IWindowManager>().DefaultDisplay.Rotation;
            // Each display rotation maps to the matching fixed orientation, e.g. Rotation90
            // becomes Landscape, and any other value, Rotation270 included, becomes
            // ReverseLandscape. Setting RequestedOrientation keeps the screen in its current
            // position until OnDestroy sets it back to Unspecified.
            switch (rotation)
            {
                case SurfaceOrientation.Rotation0:
                    orientation = (int)ScreenOrientation.Portrait;
                    break;
                case SurfaceOrientation.Rotation90:
                    orientation = (int)ScreenOrientation.Landscape;
                    break;
                case SurfaceOrientation.Rotation180:
                    orientation = (int)ScreenOrientation.ReversePortrait;
                    break;
                default:
                    orientation = (int)ScreenOrientation.ReverseLandscape;
                    break;
            }
            activity.RequestedOrientation = (ScreenOrientation)orientation;


            mToolbar = Activity.FindViewById<Toolbar>(Resource.Id.toolbar);
            if (mToolbar != null)
            {
                // While editing, the toolbar navigation button uses a MenuButtonClickListener;
                // OnDestroy puts a MenuClickListener back.
                mToolbar.SetNavigationOnClickListener(new MenuButtonClickListener(activity));
            }

            activity.SupportActionBar.SetHomeAsUpIndicator(0);


            Button btnSavePersonBirthdayInfo = view.FindViewById<Button>(Resource.Id.btnSavePersonInfo);
            FloatingActionButton btnchangeprofileimage = view.FindViewById<FloatingActionButton>(Resource.Id.btnchangeprofileimage);
            ImageButton btn_find_brth = view.FindViewById<ImageButton>(Resource.Id.btn_find_brth);

            horizontal_wheel_view_container = view.FindViewById<LinearLayout>(Resource.Id.horizontal_wheel_view_container);
            profile_image = view.FindViewById<CircleImageView>(Resource.Id.profile_image);
            singleDateAndTimePicker = view.FindViewById<SingleDateAndTimePicker>(Resource.Id.singleDateAndTimePicker);

            horizontalWheelView = (HorizontalWheelView)view.FindViewById(Resource.Id.horizontal_wheel_view);
            gender_segmented_group = (SegmentedGroup)view.FindViewById(Resource.Id.gender_segmented_group);

            check_box_birthtime_unknown = (CheckBox)view.FindViewById(Resource.Id.check_box_birthtime_unknown);
            check_box_set_tz_offset_manual = (CheckBox)view.FindViewById(Resource.Id.check_box_set_tz_offset_manual);

            editTextPersonFirstName = view.FindViewById<EditText>(Resource.Id.editTextFirstName);
            editTextPersonLastName = view.FindViewById<EditText>(Resource.Id.editTextLastName);
            txtFindBirthplace = view.FindViewById<TextView>(Resource.Id.txtFindBirthplace);
            txtTitleTimeZoneOffset = view.FindViewById<TextView>(Resource.Id.txtTitleTimeZoneOffset);
            txtTimeZoneOffsetAuto = view.FindViewById<TextView>(Resource.Id.txtTimeZoneOffsetAuto);
            txtTimeZoneOffsetManual = view.FindViewById<TextView>(Resource.Id.txtTimeZoneOffsetManual);

            iv_textIndicator = view.FindViewById<ImageView>(Resource.Id.iv_textIndicator);
            iv_textIndicator.SetColorFilter(new Color(Color.ParseColor("#009688")));


            // The picker shows day of month, month and year, with no weekday names and no
            // wrap-around; hour and minute columns are switched later by the birth-time-unknown
            // state.
            singleDateAndTimePicker.SetCurved(false);
            singleDateAndTimePicker.SetCyclic(false);
            singleDateAndTimePicker.SetDisplayDays(false);
            singleDateAndTimePicker.SetDisplayMonths(true);
            singleDateAndTimePicker.SetDisplayYears(true);
            singleDateAndTimePicker.SetDisplayDaysOfMonth(true);



            // The starting date is noon twenty years back, and future dates are blocked;
            // SetDefaultValues replaces this date with the person's birthday right after.
            var defaulDate = DateTime.Now.AddYears(-20);
            defaulDate = new DateTime(defaulDate.Year, defaulDate.Month, defaulDate.Day, 12, 0, 0);
            singleDateAndTimePicker.SetDefaultDate(defaulDate.DateTimeToNativeDate());
            // ограничиваем выбор последней датой
            singleDateAndTimePicker.MaxDate = DateTime.Now.DateTimeToNativeDate();

            singleDateAndTimePicker.SetMustBeOnFuture(false);
            singleDateAndTimePicker.SetVisibleItemCount(4);



            view.FindViewById(Resource.Id.btnNotes).Click += Notes_Click;
            btnSavePersonBirthdayInfo.Click += SavePersonButtonClick;
            btnchangeprofileimage.Click += EditPhotoButtonClick;
            btn_find_brth.Click += Find_birthplace_button_Click;
            txtFindBirthplace.Click += Find_birthplace_button_Click;
            gender_segmented_group.CheckedChange += RadioBtn_OnCheckedChanged;

            // These listeners are attached before SetDefaultValues runs, so the Check and Checked
            // assignments there can fire them and update tmpIsMale and the picker columns too.
            check_box_birthtime_unknown.CheckedChange += BirthTimeUnknown_CheckedChange;
            check_box_set_tz_offset_manual.CheckedChange += SetTimeZoneOffsetManually_CheckedChange;

            // Seeds tmpIsMale from the radio button the layout checks at start; with none checked
            // the id is -1 and tmpIsMale becomes false.
            var rdBtnId = gender_segmented_group.CheckedRadioButtonId;
            SetGenderByRadioBtnId(rdBtnId);


            singleDateAndTimePicker.AddOnDateChangedListener(this);

            horizontalWheelView.SetListener(this);

            // The map result is delivered to UpadateBirthplaceLocation, the crop result to
            // HandleCropedImage, and the text editor result raises an event handled by
            // TextEditorResult_OnActivityResultEvent.
            gMapsActivityResultLauncher = RegisterForActivityResult(
                                                    new ActivityResultContracts.StartActivityForResult(),
                                                    new GoogleMapsResult(UpadateBirthplaceLocation));

            cropImageActivityResultLauncher = RegisterForActivityResult(
                                                    new ActivityResultContracts.StartActivityForResult(),
                                                    new CropImageResult(HandleCropedImage));

            var _textEditorResult = new TextEditorResult();
            _textEditorResult.OnActivityResultEvent += TextEditorResult_OnActivityResultEvent;

            textEditorActivityResultLauncher = RegisterForActivityResult(
                                                new ActivityResultContracts.StartActivityForResult(),
                                                _textEditorResult);


            // Filling the form runs last, once all widgets, listeners and launchers exist.
            SetDefaultValues(updatePersonInfo);

            return view;
        }

        /// <summary>
        /// Existing notes are passed in so the editor opens with them; with none it opens empty.
        /// </summary>
        private void Notes_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(activity, typeof(RichEditorActivity));
            if (!string.IsNullOrEmpty(tmpNotesHtml))
            {
                intent.PutExtra(RichEditorActivity.HtmlTextBundleKey, tmpNotesHtml);
            }
            textEditorActivityResultLauncher.Launch(intent);
        }
                
        /// <summary>
        /// Only an Ok result carrying data replaces the notes; a cancel leaves tmpNotesHtml as it
        /// was. When the text converted by FromHtml is blank, the indicator is hidden even though
        /// tmpNotesHtml still keeps the returned markup.
        /// </summary>
        private void TextEditorResult_OnActivityResultEvent(object sender, ActivityResult activityResult)
        {
            if (activityResult.ResultCode == (int)Result.Ok)
            {
                if (activityResult.Data is Intent intent)
                {
                    tmpNotesHtml = intent.GetStringExtra(RichEditorActivity.HtmlTextBundleKey);
                    var sText = tmpNotesHtml.FromHtml();
                    iv_textIndicator.Visibility = string.IsNullOrWhiteSpace(sText.ToString())
                                                  ? ViewStates.Invisible
                                                  : ViewStates.Visible;
                }
            }
        }

        public override void OnStop()
        {
            base.OnStop();
        }

        /// <summary>
        /// Copies the person into both the widgets and the tmp fields, then starts loading the
        /// notes in the background.
        /// </summary>
        private void SetDefaultValues(PersonInfo person)
        {
            // profile photo
            if (person.Photo != null)
            {
                // Stored photos live under FilesDir/Pictures by file name; if that file no longer
                // exists, the layout's default image stays.
                var folderName = "Pictures";
                var fileName = new Java.IO.File(activity.FilesDir + "/" + folderName + "/" + person.Photo);
                if (fileName.Exists())
                {
                    string filePath = fileName.AbsolutePath;
                    Bitmap imageBitmap = BitmapFactory.DecodeFile(filePath);
                    profile_image.SetImageBitmap(imageBitmap);
                }
            }

            editTextPersonFirstName.Text = person.FirstName;
            editTextPersonLastName.Text = person.LastName;

            singleDateAndTimePicker.SetDefaultDate(person.Birthday.DateTimeToNativeDate());

            // Hour and minute columns are hidden when the birth time is unknown.
            singleDateAndTimePicker.SetDisplayHours(!updatePersonInfo.IsBirthTimeUnknown);
            singleDateAndTimePicker.SetDisplayMinutes(!updatePersonInfo.IsBirthTimeUnknown);

            // Each coordinate gets a hemisphere letter: a negative latitude gets S and zero or
            // positive gets N, likewise W or E for longitude; the locality is appended only when
            // it is not null.
            txtFindBirthplace.Text = person.Latitude.LocationToString() + ((person.Latitude >= 0d) ? "N" : "S") + ", "
                                   + person.Longitude.LocationToString() + ((person.Longitude >= 0d) ? "E" : "W")
                                   + ((person.Locality != null) ? ", " + person.Locality : "");

            check_box_birthtime_unknown.Checked = person.IsBirthTimeUnknown;

            // The stored offset is shown as the automatic one and stays in tmpTimeZoneOffset until
            // a new date or birthplace recomputes it.
            txtTimeZoneOffsetAuto.Text = "GMT " + person.TimeZone.UTC_To_String();

            txtTitleTimeZoneOffset.Visibility = ViewStates.Visible;
            txtTimeZoneOffsetAuto.Visibility = ViewStates.Visible;

            gender_segmented_group.Check(person.IsMale ?  Resource.Id.rdBtnMale :  Resource.Id.rdBtnFemale);

            // Only coordinates are restored; the string argument is the provider name the Location
            // constructor takes.
            var location = new Location("location");
            location.Latitude = person.Latitude;
            location.Longitude = person.Longitude;

            tmpLocation = location;
            tmpBirthday = person.Birthday;
            tmpIsBirthTimeUnknown = person.IsBirthTimeUnknown;
            tmpLocality = person.Locality;
            tmpIsMale = person.IsMale;
            tmpTimeZoneOffset = person.TimeZone;

            // The database read runs off the UI thread, and the indicator and tmpNotesHtml updates
            // are posted back to it. Notes with no visible text leave tmpNotesHtml unset and the
            // indicator hidden.
            notesLoading = Task.Run(() => {
                var notes = DataAccess.Instance.GetPersonNotesByPersonId(person.Id);
                if (!string.IsNullOrWhiteSpace(notes.FromHtml().ToString())) 
                {
                    activity.RunOnUiThread(() => {
                        iv_textIndicator.Visibility = ViewStates.Visible;
                        tmpNotesHtml = notes;
                    });
                }
            });
        }

        /// <summary>
        /// Every wheel movement recomputes the manual offset label.
        /// </summary>
        public void OnRotationChanged(double radians)
        {
            UpdateUi();
        }

        public void OnScrollStateChanged(int state)
        {
        }

        /// <summary>
        /// Running UpdateUi once here fills the manual offset label and tmpCustomTimeZoneOffset
        /// before the wheel is touched.
        /// </summary>
        public override void OnViewCreated(Android.Views.View view, Android.OS.Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            UpdateUi();
        }

        private void UpdateUi()
        {

            var timeZoneIndex = 0;

            // The wheel angle is rounded to whole steps of a fixed angle and shifted by 15, so the
            // resting angle 0 gives step 15, one step further 16, and one step back 14.
            double wheelStep = System.Math.Round(horizontalWheelView.RadiansAngle / 0.15707963267948966) + 15;

            // Wrapping keeps the index within 0..39 for any angle, e.g. step 41 becomes 1 and step
            // -1 becomes 39.
            timeZoneIndex = (int)WrapToTimeZoneIndex(wheelStep);

            tmpCustomTimeZoneOffset = Constants.TimeZones[timeZoneIndex];
            txtTimeZoneOffsetManual.Text = "GMT " + tmpCustomTimeZoneOffset;
        }

        /// <summary>
        /// Floor-based modulo: unlike the % operator it never gives a negative result, e.g. -1 - 40
        /// * Floor(-0.025) = -1 + 40 = 39.
        /// </summary>
        static double WrapToTimeZoneIndex(double steps) => steps - 40 * System.Math.Floor(steps / 40);



        /// <summary>
        /// Both the icon and the birthplace text open the map picker.
        /// </summary>
        private void Find_birthplace_button_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(activity, typeof(GMap));
            gMapsActivityResultLauncher.Launch(intent);
        }

        /// <summary>
        /// Hiding the columns only changes the display; tmpBirthday keeps whatever hour and minute
        /// it had.
        /// </summary>
        private void BirthTimeUnknown_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            tmpIsBirthTimeUnknown = e.IsChecked;
            singleDateAndTimePicker.SetDisplayHours(!tmpIsBirthTimeUnknown);
            singleDateAndTimePicker.SetDisplayMinutes(!tmpIsBirthTimeUnknown);
        }

        /// <summary>
        /// The checkbox only swaps which offset view is visible; which offset is stored is decided
        /// when saving.
        /// </summary>
        private void SetTimeZoneOffsetManually_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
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
            var radioBtnId = e.CheckedId;
            SetGenderByRadioBtnId(radioBtnId);
        }

        /// <summary>
        /// Any id other than the male button, including -1 for no selection, gives false.
        /// </summary>
        private void SetGenderByRadioBtnId(int radioBtnId)
        {
            tmpIsMale = radioBtnId == Resource.Id.rdBtnMale ? true : false;
        }

        /// <summary>
        /// A cropper result whose file no longer exists is ignored. Otherwise the previous crop's
        /// cache file is deleted first, so only the newest crop remains, and its Uri becomes
        /// tmpImageUri.
        /// </summary>
        private void HandleCropedImage(Android.Net.Uri fileUri)
        {
            var imageFile = new Java.IO.File(fileUri.Path);
            if (!imageFile.Exists())
                return;

            DeleteFile(tmpImageUri);

            tmpImageUri = fileUri;
            Bitmap imageBitmap = BitmapFactory.DecodeFile(imageFile.AbsolutePath);
            profile_image.SetImageBitmap(imageBitmap);
        }

        /// <summary>
        /// Stores the picked birthplace, shows it with hemisphere letters as SetDefaultValues does,
        /// and recomputes the offset for the current birthday.
        /// </summary>
        private void UpadateBirthplaceLocation(Android.Locations.Location location, string locationName)
        {
            tmpLocation = location;
            tmpLocality = locationName;
            txtFindBirthplace.Text = location.Latitude.LocationToString() + ((location.Latitude >= 0d) ? "N" : "S") + ", "
                                   + location.Longitude.LocationToString() + ((location.Longitude >= 0d) ? "E" : "W")
                                   + ((tmpLocality != null) ? ", " + tmpLocality : "");

            SetTimeZone(tmpBirthday, location);
        }

        public void OnDateChanged(string displayed, Date date)
        {
            // запоминаем новую дату рождения в tmp переменную
            tmpBirthday = date.NativeDateToDateTime();
            SetTimeZone(tmpBirthday, tmpLocation);
        }

        /// <summary>
        /// Nothing happens until both a birthday and a birthplace exist; from then on the
        /// manual-offset checkbox is offered.
        /// </summary>
        private void SetTimeZone(DateTime birthday, Location location)
        {
            if (birthday == DateTime.MinValue || location == null)
                return;

            check_box_set_tz_offset_manual.Visibility = ViewStates.Visible;

            // The coordinates are looked up as a time zone id, and the birth moment, with seconds
            // dropped and kind set to Local, is converted to UTC by that zone.
            var tzIdTask = GeoTimeZone.TimeZoneLookup.GetTimeZone(location.Latitude, location.Longitude);

            var localBirthTime = new DateTime(birthday.Year, birthday.Month, birthday.Day, birthday.Hour, birthday.Minute, 0, DateTimeKind.Local);
            var convertedTimeUtc = TzTimeInfo.GetZone(tzIdTask.Result).ToUniversalTime(localBirthTime, false);

            // The offset is local minus UTC, e.g. 12:00 local converting to 09:00 UTC gives 3
            // hours.
            var hoursDifference = localBirthTime - convertedTimeUtc;
            tmpTimeZoneOffset = hoursDifference.TotalHours;
            txtTimeZoneOffsetAuto.Text = "GMT " + tmpTimeZoneOffset.UTC_To_String();

            txtTitleTimeZoneOffset.Visibility = ViewStates.Visible;
            txtTimeZoneOffsetAuto.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Copies the cropped picture into FilesDir/Pictures under the given name and creates the
        /// folder if needed; a null Uri does nothing. An IOException from CopyFile reaches the
        /// caller, and the source is then kept.
        /// </summary>
        private void ImageSaver(Uri imageUri, string imageFileName)
        {
            if (imageUri == null)
                return;

            var folderName = "Pictures";
            var fileDir = new Java.IO.File(activity.FilesDir + "/" + folderName);
            if (!fileDir.Exists())
            {
                fileDir.Mkdir();
            }
            var sourceFile = new Java.IO.File(imageUri.Path);
            CopyFile(sourceFile, new Java.IO.File(fileDir.Path, imageFileName));
            // The cropped source is deleted only after the copy worked, because CopyFile throws
            // on IO errors.
            sourceFile.Delete();
        }

        /// <summary>
        /// A missing source returns without copying and without error. TransferFrom writes the
        /// whole source starting at position 0 of the destination. On IOException the partial
        /// destination file is removed and the exception rethrown, so SavePersonButtonClick can
        /// report it.
        /// </summary>
        private void CopyFile(Java.IO.File sourceFile, Java.IO.File destFile)
        {
            try
            {
                if (!sourceFile.Exists())
                    return;
                
                FileChannel source = null;
                FileChannel destination = null;
                
                source = new FileInputStream(sourceFile).Channel;
                destination = new FileOutputStream(destFile).Channel;
                if (destination != null && source != null)
                {
                    destination.TransferFrom(source, 0, source.Size());
                }
                    
                source?.Close();
                destination?.Close();
            }
            catch (Java.IO.IOException)
            {
                destFile.Delete();
                throw;
            }
        }

        /// <summary>
        /// A null or empty Uri is ignored; otherwise the file named by the Uri's path component is
        /// deleted.
        /// </summary>
        private void DeleteFile(Android.Net.Uri cacheImageUri)
        {
            if (cacheImageUri == null || cacheImageUri.Equals(Android.Net.Uri.Empty))
                return;
            new Java.IO.File(cacheImageUri.Path).Delete();
        }

        /// <summary>
        /// Writes the name of each file in the folder to the debug log under the tag "Files".
        /// </summary>
        private void GetListOfFilesFolder(string path)
        {
            // Get list of Files
            var Files = new Java.IO.File(path).ListFiles();

            for (int i = 0; i < Files.Length; i++)
            {
                Android.Util.Log.Debug("Files", "FileName:" + Files[i].Name);
            }
        }

        /// <summary>
        /// Crops must be at least 100x100 and results are resized to fit inside 500x500, with a
        /// fixed aspect ratio, an oval shape and flipping off. The result goes to
        /// HandleCropedImage.
        /// </summary>
        private void EditPhotoButtonClick(object sender, EventArgs e)
        {
            var cropImage = CropImage.Activity();

            var intstance = cropImage.SetMinCropResultSize(100, 100).SetRequestedSize(500, 500,
                    TheArtOfDev.Edmodo.Cropper.CropImageView.RequestSizeOptions.ResizeInside).SetFixAspectRatio(true).SetAllowFlipping(false).SetCropShape(TheArtOfDev.Edmodo.Cropper.CropImageView.CropShape.Oval);
            Intent intent = intstance.GetIntent(activity);
            cropImageActivityResultLauncher.Launch(intent);
        }

        /// <summary>
        /// Validation adds one "- message" line for each missing item: first name, birthplace,
        /// birth date, gender. If any line exists, all of them are shown in one dialog and nothing
        /// is saved.
        /// </summary>
        private void SavePersonButtonClick(object sender, EventArgs e)
        {
            System.Text.StringBuilder messageBuilder = new System.Text.StringBuilder();

            if (string.IsNullOrEmpty(editTextPersonFirstName.Text))
            {
                messageBuilder.AppendFormat("- {0}\n", GetString(Resource.String.first_name_is_not_set));
            }
            if (tmpLocation == null)
            {
                messageBuilder.AppendFormat("- {0}\n", GetString(Resource.String.birthplace_lmage_not_set));
            }
            if (tmpBirthday == DateTime.MinValue)
            {
                messageBuilder.AppendFormat("- {0}\n", GetString(Resource.String.birth_date_is_not_set));
            }

            if (gender_segmented_group.CheckedRadioButtonId == -1)
            {
                messageBuilder.AppendFormat("- {0}\n", GetString(Resource.String.gender_is_not_set));
            }

            if (messageBuilder.Length > 0)
            {
                ShowPromptDialog(activity, messageBuilder.ToString());
                return;
            }

            // путь к изображению (если  человек не менял, то старый берём. если  изменил, то новый)
            var imageFileName = updatePersonInfo?.Photo;

            // The date part of the name is like "1990_05_03" for 3 May 1990; the Guid keeps names
            // distinct for the same first name and date.
            if (tmpImageUri != null)
            {
                // создаём имя файла (Имя + Дата рождения + Guid)
                imageFileName =
                    $"{editTextPersonFirstName.Text.Replace(" ", "_").Unidecode().RemoveSpecialCharacters().ToLower()}_{tmpBirthday.ToString("yyyy_MM_dd")}_{Guid.NewGuid()}.jpg";


                // сохраняем изображение
                try
                {
                    // A failed copy shows the IO message and stops the save. Because the old photo
                    // is deleted only after this point, the stored record and its picture stay
                    // intact.
                    ImageSaver(tmpImageUri, imageFileName);
                }
                catch (Java.IO.IOException ex)
                {
                    ShowPromptDialog(activity, ex.Message ?? "");
                    return;
                }

                // если путь к предыдущему изображению не null, значит, пользователь заменяет изображение и нужно 
                // предыдущее удалить.
                if (updatePersonInfo.Photo != null)
                {
                    var folderName = "Pictures";
                    var file_path = new Java.IO.File(activity.FilesDir + "/" + folderName + "/" + updatePersonInfo.Photo);
                    if (file_path.Exists())
                        DeleteFile(Uri.Parse(file_path.AbsolutePath));
                }
            }

            // The automatic offset is the default; with the manual box checked, the wheel entry is
            // parsed to hours instead.
            var setTimeZoneOffset = tmpTimeZoneOffset;
            if (check_box_set_tz_offset_manual.Checked)
            {
                setTimeZoneOffset = tmpCustomTimeZoneOffset.GetDoubleTimeZoneFromString();
            }

            // создаём объект
            var person = new PersonInfo(updatePersonInfo.Id,
                                        editTextPersonFirstName.Text,
                                        editTextPersonLastName.Text,
                                        tmpBirthday,
                                        tmpIsBirthTimeUnknown,
                                        setTimeZoneOffset,
                                        tmpLocation.Latitude,
                                        tmpLocation.Longitude,
                                        tmpLocality ?? "",
                                        tmpIsMale,
                                        imageFileName,
                                        tmpNotesHtml
                                        );



            // The notes load closes the user database that the update opens, so it must be over first.
            Task.WaitAny(notesLoading);
            // Keeping the original Id makes this an update of the existing record rather than a
            // new person.
            viewModel.UpdatePersonData(person);

            // Returns to the previous screen; OnDestroy then undoes the toolbar and orientation
            // changes.
            activity?.SupportFragmentManager?.PopBackStackImmediate();
        }

        /// <summary>
        /// All messages share the form-not-filled title, including IO errors raised while saving.
        /// </summary>
        private void ShowPromptDialog(Activity activity, string message)
        {
            new PromptDialog(activity)
                .SetDialogType(PromptDialogTypes.Wrong)
                .SetAnimationEnable(true)
                .SetTitleText(activity.GetString(Resource.String.form_is_not_filled))
                .SetContentText(message)
                .SetPositiveListener("Ok", new AlertDialogOnButtonClick()).Show();
        }

        /// <summary>
        /// Restores the toolbar, deletes any unsaved crop from the cache and unlocks rotation.
        /// </summary>
        public override void OnDestroy()
        {
            // возвращаем обычную кнопку меню
            if (mToolbar != null)
            {
                mToolbar.SetNavigationOnClickListener(new MenuClickListener(activity));
            }

            // After a successful save, ImageSaver has already deleted this file, so the call
            // matters only when editing is abandoned.
            DeleteFile(tmpImageUri);
            activity.RequestedOrientation = ScreenOrientation.Unspecified;
            base.OnDestroy();
        }
        

        /// <summary>
        /// Positive button handler that only closes the dialog.
        /// </summary>
        private class AlertDialogOnButtonClick : Java.Lang.Object, PromptDialog.IOnPositiveListener
        {
            public void OnClick(PromptDialog dialog)
            {
                dialog.Dismiss();
            }
        }
    }

}
