/*
 * Shows a moon information screen by inflating its layout into the host container; it holds no
 * state and sets nothing up in OnCreate beyond the base call.
 */
using AndroidX.Fragment.App;
using Android.OS;
using Android.Views;

namespace TheChronicle.Fragments.MoonPhases
{
  class MoonInfoFragment : Fragment
  {
      public override void OnCreate(Bundle savedInstanceState)
      {
        base.OnCreate(savedInstanceState);
      }

      public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
      {
        View rootView = inflater.Inflate(Resource.Layout.fragment_layout_moon_info, container, false);
        return rootView;
      }
   }
}
