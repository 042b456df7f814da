/*
 * Implements Android's IParcelableCreator for any Java object type T. CreateFromParcel hands the
 * parcel to the function passed in, and NewArray makes typed arrays of T.
 */
using System;
using Android.OS;
using Java.Lang;
using Object = Java.Lang.Object;
using TheChronicle.Models;

namespace TheChronicle.Models.Parcelables
{
    public class GenericParcelableCreator<T>
        : Object, IParcelableCreator
            where T : Object, new()
    {
        private readonly Func<Parcel, T> _createFunc;

        public GenericParcelableCreator(Func<Parcel, T> createFromParcelFunc)
        {
            _createFunc = createFromParcelFunc;
        }

        public Object CreateFromParcel(Parcel parcel)
        {
            return _createFunc(parcel);
        }

        /// <summary>
        /// Returns a T[] of length size with every slot null.
        /// </summary>
        public Object[] NewArray(int size)
        {
            return new T[size]; ;
        }
    }
}
