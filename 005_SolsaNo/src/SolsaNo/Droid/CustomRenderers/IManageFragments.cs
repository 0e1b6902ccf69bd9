/*
 * Lets an implementing type be handed an AndroidX FragmentManager.
 */
using AndroidX.Fragment.App;

namespace SolsaNo.Droid.CustomRenderers
{
    interface IManageFragments
    {
        void SetFragmentManager(FragmentManager fragmentManager);
    }
}
