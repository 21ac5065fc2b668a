// Orientation is the platform's (Android.Widget.Orientation), which 001's panels use; the screens (002)
// name it without the namespace.
global using Orientation = Android.Widget.Orientation;
