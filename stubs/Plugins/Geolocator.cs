// Stand-in for Xam.Plugin.Geolocator (the phone's GPS), which no registry here serves. Only the
// members the app calls. The position comes from the setting TELNENO_POSITION ("lat,lon"); with
// none set there is no fix and the call throws, as a phone without a fix does.
using System;
using System.Globalization;
using System.Threading.Tasks;
using Plugin.Geolocator.Abstractions;

namespace Plugin.Geolocator.Abstractions
{
    public class Position
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}

namespace Plugin.Geolocator
{
    public class CrossGeolocator
    {
        static readonly CrossGeolocator current = new CrossGeolocator();

        public static CrossGeolocator Current => current;

        public Task<Position> GetPositionAsync(TimeSpan? timeout = null)
        {
            string setting = Environment.GetEnvironmentVariable("TELNENO_POSITION");
            string[] parts = (setting ?? "").Split(',');
            if (parts.Length != 2
                || !double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out double lat)
                || !double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double lon))
            {
                throw new TimeoutException("No position fix");
            }
            return Task.FromResult(new Position { Latitude = lat, Longitude = lon });
        }
    }
}
