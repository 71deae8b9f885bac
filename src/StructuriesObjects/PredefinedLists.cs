using QuameLin;
namespace StructuriesObjects
{
    // Code lists of PredefinedListResponse, one local table _XXX each.

    public class AlcoholContent : ObjId
    {
        /// <summary>
        /// Both bounds are nullable, so either side of a range may be absent.
        /// </summary>
        public float? min;
        public float? max;
    }

    public class Category : ObjId
    {
        public string name;
    }

    public class Concentrate : ObjId
    {
        public string name;
    }

    public class Country : ObjId
    {
        public string name;
        public string country_code;
    }

    public class Currency : ObjId
    {
        public string name;
    }

    public class Origin : ObjId
    {
        public string name;
        public string country_code;
        public bool eu;
        public bool concentrates;
    }

    /// <summary>
    /// The class name is spelled Pakaging. Its only text is type, not name, which the packaging
    /// combo lists.
    /// </summary>
    public class Pakaging : ObjId
    {
        public string type;
    }

    public class Parity : ObjId
    {
        public string name;
    }

    public class PriceRange : ObjId
    {
        public float more_than;
        public float maximum;
    }

    /// <summary>
    /// The class name is spelled QuantityRrange.
    /// </summary>
    public class QuantityRrange : ObjId
    {
        public float more_than;
        public float maximum;
    }

    public class TransportType : ObjId
    {
        public string name;
    }

    public class TransportUnit : ObjId
    {
        public string name;
    }

    public class Variety : ObjId
    {
        public string name;
        /// <summary>
        /// 1 is white, 2 red and 3 rosé. The wine offer form filters its variety list on this
        /// value.
        /// </summary>
        [zaindexuj] public int white_red_rose;
    }
}
