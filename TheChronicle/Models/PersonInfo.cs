/*
 * Holds one person's record: id, names, birthday with a flag for an unknown birth time, a numeric
 * time zone, coordinates, locality, a sex flag, a photo string and optional notes. Every property
 * has a private setter, so the values are fixed by one of the two constructors.
 */
using System;
namespace TheChronicle.Models
{
    public class PersonInfo
    {
        public int Id { get; private set; }
        public string FirstName { get; private set; }
        public string LastName { get; private set; }
        public DateTime Birthday { get; private set; }
        public bool IsBirthTimeUnknown { get; private set; }
        /// <summary>
        /// A plain double rather than a time-zone object, so fractional offsets fit; this class
        /// never interprets it.
        /// </summary>
        public double TimeZone { get; private set; }
        public double Latitude { get; private set; }
        public double Longitude { get; private set; }
        public string Locality { get; private set; }
        public bool IsMale { get; private set; }
        public string Photo { get; private set; }
        public string Notes { get; private set; }
        /// <summary>
        /// notes is optional and defaults to null; every value is stored exactly as passed, with no
        /// checks.
        /// </summary>
        public PersonInfo(
            int id,
            string firstName,
            string lastName,
            DateTime birthday,
            bool isBirthTimeUnknown,
            double timeZone,
            double latitude,
            double longitude,
            string locality,
            bool isMale,
            string photo,
            string notes = null)
        {
            Id = id;
            FirstName = firstName;
            LastName = lastName;
            Birthday = birthday;
            IsBirthTimeUnknown = isBirthTimeUnknown;
            TimeZone = timeZone;
            Latitude = latitude;
            Longitude = longitude;
            Locality = locality;
            IsMale = isMale;
            Photo = photo;
            Notes = notes;
        }
        /// <summary>
        /// Copies every property from personInfo, which must not be null, except Id: new
        /// PersonInfo(7, p) gives p's data with Id 7.
        /// </summary>
        public PersonInfo(int id, PersonInfo personInfo)
        {
            Id = id;
            FirstName = personInfo.FirstName;
            LastName = personInfo.LastName;
            Birthday = personInfo.Birthday;
            IsBirthTimeUnknown = personInfo.IsBirthTimeUnknown;
            TimeZone = personInfo.TimeZone;
            Latitude = personInfo.Latitude;
            Longitude = personInfo.Longitude;
            Locality = personInfo.Locality;
            IsMale = personInfo.IsMale;
            Photo = personInfo.Photo;
            Notes = personInfo.Notes;
        }
    }
}
