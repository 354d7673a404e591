/*
 * Holds a geographic point as double longitude and latitude values.
 */
namespace FyberPlugin {
    public class Location {
        public double Long {get;set;}
        public double Lat {get;set;}
    }
}
