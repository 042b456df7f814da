/*
 * Shows the day view of the moon phases by inflating its layout into the host container, with no
 * state and no setup beyond the base lifecycle calls.
 */
using AndroidX.Fragment.App;
using Android.OS;
using Android.Views;

namespace TheChronicle.Fragments.MoonPhases
{
  public class MoonPhasesDayFragment : Fragment
    {
      public override void OnCreate(Bundle savedInstanceState)
      {
        base.OnCreate(savedInstanceState);
      }

      public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
      {
        View rootView = inflater.Inflate(Resource.Layout.fragment_layout_moon_phases_day, container, false);
        return rootView;
      }
    }
}
