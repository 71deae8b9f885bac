/*
 * Holds one key/value record with por, country_code, eu and concentrates fields, and sorts such
 * records by country_code alone.
 */
using System;
using System.Data;      //for datatables
using System.Data.SQLite;
using System.Windows.Forms; //for messaging
using System.IO;        //for streamreader/writer

using System.Runtime.Remoting.Messaging;

namespace QuameLin
{
    public class Gcombo2 : IComparable<Gcombo2>
    {
        public int key { get; set; }
        public string value { get; set; }

        public int por { get; set; }

        public string country_code { get; set; }


		public bool eu {get;set;}

		public bool concentrates {get;set;}

        public int CompareTo(Gcombo2 other)
        {
            // Sorting uses a culture-sensitive comparison of country_code only, so records with
            // equal codes tie whatever their key. A null country_code here, or a null other,
            // throws NullReferenceException.
            return (this.country_code.CompareTo(other.country_code));

        }

    }

}
