/*
 * Groups the five widgets that show an ayamansa value and the sun's and moon's zodiac signs, each
 * as an image and a name. The references are set once in the constructor and cannot be replaced
 * afterwards.
 */
using Android.Widget;

namespace TheChronicle.Models
{
    class AyamansaViews
    {
        public TextView AyamansaValue { get; private set; }

        public ImageView SunZSignImage { get; private set; }

        public TextView SunZSignName { get; private set; }

        public ImageView MoonZSignImage { get; private set; }

        public TextView MoonZSignName { get; private set; }

        public AyamansaViews(TextView ayamansaValue, ImageView sunZSignImage,
            TextView sunZSignName, ImageView moonZSignImage, TextView moonZSignName)
        {
            AyamansaValue = ayamansaValue;
            SunZSignImage = sunZSignImage;
            SunZSignName = sunZSignName;
            MoonZSignImage = moonZSignImage;
            MoonZSignName = moonZSignName;
        }
    }
}
