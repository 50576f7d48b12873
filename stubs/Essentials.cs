// Stand-in for Xamarin.Essentials on a phone: only the members that the app calls.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum PermissionStatus { Denied, Granted }

    public static class Permissions
    {
        public class Camera { }

        // What the device has recorded for the camera; a fresh install has not allowed it.
        public static PermissionStatus CameraStatus = PermissionStatus.Denied;

        // What the device's user answers at the system prompt.
        public static PermissionStatus UserAnswer = PermissionStatus.Denied;

        public static Task<PermissionStatus> CheckStatusAsync<TPermission>() => Task.FromResult(CameraStatus);

        public static Task<PermissionStatus> RequestAsync<TPermission>() => Task.FromResult(CameraStatus = UserAnswer);
    }

    public static class Browser
    {
        public static readonly List<string> Opened = new List<string>();

        public static Task OpenAsync(string uri)
        {
            Console.WriteLine($"Browser opens {uri}");
            Opened.Add(uri);
            return Task.CompletedTask;
        }
    }

    public static class Platform
    {
        public static Android.App.Activity CurrentActivity { get; internal set; }
    }
}
