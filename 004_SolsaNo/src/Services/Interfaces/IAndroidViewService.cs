/*
 * Builds an add-button View, optionally wired to an Action that runs on click.
 */
using System;
using Xamarin.Forms;

namespace SolsaNo.Services.Interfaces
{
    public interface IAndroidViewService
    {
        View GetAddFab(Action onClickAction = null);
    }
}
