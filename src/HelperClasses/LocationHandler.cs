/*
 * Provides one shared LocationManager whose getLocation asks the device geolocator for a position
 * and returns its latitude and longitude as strings in a Locations object. The instance is created
 * lazily under a lock. Every call overwrites the position field with the last position read.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;

namespace TelneNo.HelperClasses
{
    public class LocationManager : ContentPage
    {
        private static LocationManager instance = null;
        private Position position;


        private LocationManager()
        {
        }

        public static LocationManager sharedInstance
        {
            get
            {
                // Checked once outside and once inside the lock on syncRoot, so concurrent first
                // callers still create only one instance and later calls skip the lock.
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                            instance = new LocationManager();
                    }
                }

                return instance;
            }
        }

        private static object syncRoot = new Object();



        public async Task<Locations> getLocation()
        {
            Locations userLocation = new Locations();

            try
            {
                // Waits at most one second; a timeout or any other failure goes to the catch
                // block.
                position = await CrossGeolocator.Current.GetPositionAsync(TimeSpan.FromSeconds(1));

                // The doubles are formatted with the current culture's number format.
                userLocation.Lat = position.Latitude.ToString();
                userLocation.Long = position.Longitude.ToString();
            }
            catch (Exception)
            {
                // On failure the strings come from a freshly constructed Position, so callers
                // always get a Locations object instead of an exception.
                position = new Position();

                userLocation.Lat = position.Latitude.ToString();
                userLocation.Long = position.Longitude.ToString();
            }

            return userLocation;
        }
    }

    public class Locations
    {
        public string Lat { get; set; }
        public string Long { get; set; }
    }
}
