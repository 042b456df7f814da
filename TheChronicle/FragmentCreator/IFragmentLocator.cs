/*
 * Maps each FragmentEnumType value to a Fragment instance and a tag string.
 */
using AndroidX.Fragment.App;

namespace TheChronicle.FragmentCreator
{
    interface IFragmentLocator
    {
        Fragment GetFragment(FragmentEnumType fragmentType);
        string TagOfFragment(FragmentEnumType fragmentType);
    }
}
