/*
 * Provides a lazily created, process-wide holder for zodiac sign and constellation lists read from
 * the data-access layer, plus static tables that map list indices to drawables. The first read of
 * Instance builds the object under a lock, and the constructor loads both lists once. Later reads
 * return the same object until Dispose drops the static reference, after which the next read
 * reloads the lists.
 */
using System.Collections.Generic;
using TheChronicle.DataAccessNative;
using TheChronicle.DataAccessNative.Models;

namespace TheChronicle.Models
{
    public class LocalData
    {
        /// <summary>
        /// Marked volatile so that a thread skipping the lock in the Instance getter sees a fully
        /// built object, not a partly initialised one.
        /// </summary>
        private static volatile LocalData instance;

        private static object syncRoot = new object();

        public List<ZodiacSign> ZodiacSigns;
        public List<ZodiacSign> ZodiacConstellations;

        /// <summary>
        /// Private, so Instance is the only way to get an object; both DataAccess calls run once
        /// per created instance.
        /// </summary>
        private LocalData()
        {
            ZodiacSigns = DataAccess.Instance.GetZodiacSigns();
            ZodiacConstellations = DataAccess.Instance.GetZodiacConstellations();
        }

        /// <summary>
        /// Twelve drawables in zodiac order, Aries to Pisces, at indices 0 to 11.
        /// </summary>
        public static int[] ZodiacalSignsThumbIds = new int[] {
                    Resource.Drawable.ic_aries_thumb,
                    Resource.Drawable.ic_taurus_thumb,
                    Resource.Drawable.ic_gemini_thumb,
                    Resource.Drawable.ic_cancer_thumb,
                    Resource.Drawable.ic_leo_thumb,
                    Resource.Drawable.ic_virgo_thumb,
                    Resource.Drawable.ic_libra_thumb,
                    Resource.Drawable.ic_scorpio_thumb,
                    Resource.Drawable.ic_sagittarius_thumb,
                    Resource.Drawable.ic_capricorn_thumb,
                    Resource.Drawable.ic_aquarius_thumb,
                    Resource.Drawable.ic_pisces_thumb};

        /// <summary>
        /// Thirteen entries, with Ophiuchus between Scorpio and Sagittarius, so from index 8 onward
        /// each sign sits one place later than in ZodiacalSignsThumbIds. For example, Sagittarius
        /// is at index 8 there and at index 9 here.
        /// </summary>
        public static int[] ZodiacConstellationsThumbIds = new int[] {
                    Resource.Drawable.ic_aries_thumb,
                    Resource.Drawable.ic_taurus_thumb,
                    Resource.Drawable.ic_gemini_thumb,
                    Resource.Drawable.ic_cancer_thumb,
                    Resource.Drawable.ic_leo_thumb,
                    Resource.Drawable.ic_virgo_thumb,
                    Resource.Drawable.ic_libra_thumb,
                    Resource.Drawable.ic_scorpio_thumb,
                    Resource.Drawable.ic_ophiuchus_thumb,
                    Resource.Drawable.ic_sagittarius_thumb,
                    Resource.Drawable.ic_capricorn_thumb,
                    Resource.Drawable.ic_aquarius_thumb,
                    Resource.Drawable.ic_pisces_thumb};

        /// <summary>
        /// Ten entries in pairs: indices 0 and 1 give the same drawable, 2 and 3 the next, and so
        /// on. So indices 6 and 7 both give geng_yang_metal.
        /// </summary>
        public static int[] CelestianStemsThumbIds = new int[] {
                    Resource.Drawable.jia_yang_wood,
                    Resource.Drawable.jia_yang_wood,
                    Resource.Drawable.bing_yang_fire,
                    Resource.Drawable.bing_yang_fire,
                    Resource.Drawable.mu_yang_earth,
                    Resource.Drawable.mu_yang_earth,
                    Resource.Drawable.geng_yang_metal,
                    Resource.Drawable.geng_yang_metal,
                    Resource.Drawable.ren_yang_water,
                    Resource.Drawable.ren_yang_water};

        public static int[] TerrestialBranchesThumbIds = new int[] {
                    Resource.Drawable.ic_zi,
                    Resource.Drawable.ic_chou,
                    Resource.Drawable.ic_yin,
                    Resource.Drawable.ic_mao,
                    Resource.Drawable.ic_chen,
                    Resource.Drawable.ic_si,
                    Resource.Drawable.ic_wu,
                    Resource.Drawable.ic_wei,
                    Resource.Drawable.ic_shen,
                    Resource.Drawable.ic_you,
                    Resource.Drawable.ic_xu,
                    Resource.Drawable.ic_hai };

        #region Getters

        public static LocalData Instance
        {
            get
            {
                // The outer check avoids taking the lock on every read once the instance exists.
                // The inner check stops two threads that both saw null from building two objects.
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                        {
                            instance = new LocalData();
                        }
                    }
                }
                return instance;
            }
        }
        #endregion

        /// <summary>
        /// Clears the shared static reference, not this object's lists. Callers still holding the
        /// old object keep using it, and the next Instance read builds a new one.
        /// </summary>
        public void Dispose()
        {
            if (instance != null)
            {
                instance = null;
            }
        }

    }
}
