// Stands in for Play services' Google Maps: a map that keeps its camera and markers (no tiles); the device taps it
// (GoogleMap.Current.Tap), its markers (TapMarker) and drags them (DragMarker); a shown info window is a view in the map.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Gms.Maps.Model;

namespace Android.Gms.Maps
{
	public interface IOnMapReadyCallback : Android.Runtime.IJavaObject
	{
		void OnMapReady(GoogleMap googleMap);
	}

	public class SupportMapFragment : AndroidX.Fragment.App.Fragment
	{
		readonly List<IOnMapReadyCallback> waiting = new List<IOnMapReadyCallback>();
		GoogleMap map;

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => new FrameLayout(inflater.Context);

		public override void OnViewCreated(View view, Bundle savedInstanceState) { base.OnViewCreated(view, savedInstanceState); Ready(); }

		public override void OnDestroyView()
		{
			if (GoogleMap.Current == map) GoogleMap.Current = null;
			map = null;
			base.OnDestroyView();
		}

		/// <summary>The map is handed to the callback once it is ready: when the fragment has its view, posted to the main thread.</summary>
		public void GetMapAsync(IOnMapReadyCallback callback)
		{
			waiting.Add(callback);
			if (View != null) Ready();
		}

		void Ready() => AndroidHost.MainThread.Post(() =>
		{
			if (View == null) return;
			map ??= new GoogleMap((ViewGroup)View, Activity);
			GoogleMap.Current = map;
			var callbacks = waiting.ToArray();
			waiting.Clear();
			foreach (var c in callbacks) c.OnMapReady(map);
		});
	}

	public sealed class GoogleMap : Java.Lang.Object
	{
		public const int MapTypeNormal = 1;

		public interface IInfoWindowAdapter : Android.Runtime.IJavaObject
		{
			View GetInfoContents(Marker marker);
			View GetInfoWindow(Marker marker);
		}

		public class MapClickEventArgs : EventArgs
		{
			public MapClickEventArgs(LatLng point) { Point = point; }
			public LatLng Point { get; }
		}

		public class MarkerClickEventArgs : EventArgs
		{
			public MarkerClickEventArgs(bool handled, Marker marker) { Handled = handled; Marker = marker; }
			public bool Handled { get; set; }
			public Marker Marker { get; }
		}

		public class MarkerDragEndEventArgs : EventArgs
		{
			public MarkerDragEndEventArgs(Marker marker) { Marker = marker; }
			public Marker Marker { get; }
		}

		/// <summary>The map shown last (the one the device's map taps go to), or null.</summary>
		public static GoogleMap Current
		{
			get => current != null && AndroidHost.Device.Activities.Contains(current.activity) ? current : null;
			internal set => current = value;
		}
		static GoogleMap current;

		readonly ViewGroup view;
		readonly Android.App.Activity activity;
		readonly List<Marker> markers = new List<Marker>();
		IInfoWindowAdapter infoWindowAdapter;
		View infoWindow;

		internal GoogleMap(ViewGroup view, Android.App.Activity activity) { this.view = view; this.activity = activity; }

		public int MapType { get; set; } = MapTypeNormal;
		public bool BuildingsEnabled { get; set; }
		public UiSettings UiSettings { get; } = new UiSettings();
		public CameraPosition CameraPosition { get; private set; } = new CameraPosition(new LatLng(0, 0), 2, 0, 0);

		public event EventHandler<MapClickEventArgs> MapClick;
		public event EventHandler<MarkerClickEventArgs> MarkerClick;
		public event EventHandler<MarkerDragEndEventArgs> MarkerDragEnd;

		public Marker AddMarker(MarkerOptions options)
		{
			var m = new Marker(this, options);
			markers.Add(m);
			return m;
		}

		public void Clear()
		{
			foreach (var m in markers.ToArray()) m.Remove();
		}

		public void MoveCamera(CameraUpdate update) { CameraPosition = update.Apply(CameraPosition); }
		/// <summary>
		/// This stub sets the camera at once, while the library's AnimateCamera moves it over time.
		/// </summary>
		public void AnimateCamera(CameraUpdate update) => MoveCamera(update);
		public void SetInfoWindowAdapter(IInfoWindowAdapter adapter) { infoWindowAdapter = adapter; }

		internal void Removed(Marker m)
		{
			markers.Remove(m);
			if (m.InfoWindowShown) HideInfoWindow();
		}

		internal void ShowInfoWindow(Marker m)
		{
			HideInfoWindow();
			// When there is no adapter or both calls give null, this stub shows no window, while
			// the library falls back to its default info window.
			infoWindow = infoWindowAdapter?.GetInfoWindow(m) ?? infoWindowAdapter?.GetInfoContents(m);
			if (infoWindow != null) view.AddView(infoWindow);
			foreach (var x in markers) x.InfoWindowShown = x == m;
		}

		void HideInfoWindow()
		{
			if (infoWindow != null) view.RemoveView(infoWindow);
			infoWindow = null;
			foreach (var x in markers) x.InfoWindowShown = false;
		}

		/// <summary>The device taps the map at a point: the info window closes and MapClick is raised.</summary>
		public void Tap(double latitude, double longitude)
		{
			HideInfoWindow();
			MapClick?.Invoke(this, new MapClickEventArgs(new LatLng(latitude, longitude)));
		}

		/// <summary>The device taps a marker: MarkerClick, or with no handler taking it, its info window.</summary>
		public void TapMarker(Marker marker)
		{
			var e = new MarkerClickEventArgs(MarkerClick != null, marker);
			MarkerClick?.Invoke(this, e);
			// With the click not handled, the library also moves the camera to center the marker;
			// this stub leaves the camera as it was.
			if (!e.Handled) marker.ShowInfoWindow();
		}

		/// <summary>The device drags a (draggable) marker to a point.</summary>
		public void DragMarker(Marker marker, double latitude, double longitude)
		{
			// Only MarkerDragEnd is raised here; the library also raises MarkerDragStart and
			// MarkerDrag along the drag.
			if (!marker.IsDraggable) return;
			marker.Position = new LatLng(latitude, longitude);
			MarkerDragEnd?.Invoke(this, new MarkerDragEndEventArgs(marker));
		}
	}

	public sealed class UiSettings : Java.Lang.Object
	{
		public bool CompassEnabled { get; set; } = true;
		public bool MapToolbarEnabled { get; set; } = true;
		public bool MyLocationButtonEnabled { get; set; } = true;
		public bool ZoomControlsEnabled { get; set; }
	}

	public sealed class CameraUpdate : Java.Lang.Object
	{
		internal readonly Func<CameraPosition, CameraPosition> Apply;
		internal CameraUpdate(Func<CameraPosition, CameraPosition> apply) { Apply = apply; }
	}

	public sealed class CameraUpdateFactory : Java.Lang.Object
	{
		public static CameraUpdate NewCameraPosition(CameraPosition cameraPosition) => new CameraUpdate(c => cameraPosition);
		public static CameraUpdate NewLatLngZoom(LatLng latLng, float zoom) => new CameraUpdate(c => new CameraPosition(latLng, zoom, c.Tilt, c.Bearing));
	}
}

namespace Android.Gms.Maps.Model
{
	public sealed class LatLng : Java.Lang.Object
	{
		public LatLng(double latitude, double longitude)
		{
			Latitude = Math.Max(-90, Math.Min(90, latitude));
			Longitude = longitude >= -180 && longitude < 180 ? longitude : ((longitude - 180) % 360 + 360) % 360 - 180;
		}
		public double Latitude { get; }
		public double Longitude { get; }
		public override string ToString() => FormattableString.Invariant($"lat/lng: ({Latitude},{Longitude})");
		public override bool Equals(object o) => o is LatLng l && l.Latitude == Latitude && l.Longitude == Longitude;
		public override int GetHashCode() => HashCode.Combine(Latitude, Longitude);
	}

	public sealed class CameraPosition : Java.Lang.Object
	{
		internal CameraPosition(LatLng target, float zoom, float tilt, float bearing) { Target = target; Zoom = zoom; Tilt = tilt; Bearing = bearing; }
		public LatLng Target { get; }
		public float Zoom { get; }
		public float Tilt { get; }
		public float Bearing { get; }

		public static Builder InvokeBuilder() => new Builder();

		public sealed class Builder : Java.Lang.Object
		{
			LatLng target = new LatLng(0, 0);
			float zoom, tilt, bearing;
			public Builder Target(LatLng location) { target = location; return this; }
			public Builder Zoom(float zoom) { this.zoom = zoom; return this; }
			public Builder Tilt(float tilt) { this.tilt = tilt; return this; }
			public Builder Bearing(float bearing) { this.bearing = bearing; return this; }
			public CameraPosition Build() => new CameraPosition(target, zoom, tilt, bearing);
		}
	}

	public sealed class BitmapDescriptor : Java.Lang.Object
	{
		internal BitmapDescriptor(float hue) { Hue = hue; }
		internal float Hue { get; }
	}

	public sealed class BitmapDescriptorFactory : Java.Lang.Object
	{
		public const float HueBlue = 240f;
		public static BitmapDescriptor DefaultMarker(float hue) => new BitmapDescriptor(hue);
	}

	public sealed class MarkerOptions : Java.Lang.Object
	{
		internal LatLng position;
		internal bool draggable;
		internal BitmapDescriptor icon;
		public MarkerOptions() { }
		public MarkerOptions SetPosition(LatLng latlng) { position = latlng; return this; }
		public MarkerOptions Draggable(bool draggable) { this.draggable = draggable; return this; }
		public MarkerOptions SetIcon(BitmapDescriptor iconDescriptor) { icon = iconDescriptor; return this; }
	}

	public sealed class Marker : Java.Lang.Object
	{
		readonly GoogleMap map;
		internal Marker(GoogleMap map, MarkerOptions o) { this.map = map; Position = o.position; IsDraggable = o.draggable; }
		public LatLng Position { get; set; }
		public bool IsDraggable { get; }
		public bool InfoWindowShown { get; internal set; }
		public void Remove() => map.Removed(this);
		public void ShowInfoWindow() => map.ShowInfoWindow(this);
	}
}
