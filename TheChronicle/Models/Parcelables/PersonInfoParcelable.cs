/*
 * Lets a PersonInfo travel through an Android Parcel. WriteToParcel writes its fields one by one,
 * and the private Parcel constructor reads them back in the same order. The exported static
 * creator connects Android to that constructor.
 */
using System;
using System.Globalization;
using Android.OS;
using Android.Runtime;
using Java.Interop;

namespace TheChronicle.Models.Parcelables
{
    [Preserve(AllMembers = true)]
    public class PersonInfoParcelable
        : Java.Lang.Object, IParcelable
    {
        private static readonly GenericParcelableCreator<PersonInfoParcelable> _creator
            = new GenericParcelableCreator<PersonInfoParcelable>(parcel => new PersonInfoParcelable(parcel));

        /// <summary>
        /// Exported as the static CREATOR field, which Android reads to rebuild instances of this
        /// class from a Parcel.
        /// </summary>
        [ExportField("CREATOR")]
        public static GenericParcelableCreator<PersonInfoParcelable> GetCreator()
        {
            return _creator;
        }
        public PersonInfo Person { get; set; }
        public PersonInfoParcelable() { }
        /// <summary>
        /// Reads must follow the write order exactly. Notes is neither written nor read, so the
        /// rebuilt PersonInfo gets the default null.
        /// </summary>
        private PersonInfoParcelable(Parcel parcel)
        {
            Person = new PersonInfo(
                parcel.ReadInt(),
                parcel.ReadString(),
                parcel.ReadString(),
                DateTime.ParseExact(parcel.ReadString(), "dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture),
                parcel.ReadByte() != 0x0,
                parcel.ReadDouble(),
                parcel.ReadDouble(),
                parcel.ReadDouble(),
                parcel.ReadString(),
                parcel.ReadByte() != 0x0,
                parcel.ReadString()
            );
        }

        public int DescribeContents()
        {
            return 0;
        }

        /// <summary>
        /// Person must be set first. Birthday goes out as invariant text such as 05.03.1990
        /// 14:30:00, so fractions of a second are lost, and each flag becomes byte 1 or 0.
        /// </summary>
        public void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
        {
            dest.WriteInt(Person.Id);
            dest.WriteString(Person.FirstName);
            dest.WriteString(Person.LastName);
            dest.WriteString(Person.Birthday.ToString("dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture));
            dest.WriteByte((sbyte)(Person.IsBirthTimeUnknown ? 1 : 0));
            dest.WriteDouble(Person.TimeZone);
            dest.WriteDouble(Person.Latitude);
            dest.WriteDouble(Person.Longitude);
            dest.WriteString(Person.Locality);
            dest.WriteByte((sbyte)(Person.IsMale ? 1 : 0));
            dest.WriteString(Person.Photo);
        }
    }
}
