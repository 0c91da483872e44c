/*
 * Persists a city with a generated key, a code, a name, a five-character region code and an
 * optional link to its country; ToString shows the name.
 */
using DevExpress.Xpo;
using DevExpress.Data.Filtering;

namespace ZalleVel.MELRATRA
{
    public class Cities : XPLiteObject
    {
        int fCityId;
        [Key(true)]
        public int CityId
        {
            get { return fCityId; }
            set { SetPropertyValue<int>(nameof(CityId), ref fCityId, value); }
        }
        string fCode;
        [Size(50)]
        public string Code
        {
            get { return fCode; }
            set { SetPropertyValue<string>(nameof(Code), ref fCode, value); }
        }
        string fName;
        /// <summary>
        /// Name has no Size attribute, so XPO maps it with its default string length of 100
        /// characters, unlike the sized columns around it.
        /// </summary>
        public string Name
        {
            get { return fName; }
            set { SetPropertyValue<string>(nameof(Name), ref fName, value); }
        }
        string fRegionCode;
        [Size(5)]
        public string RegionCode
        {
            get { return fRegionCode; }
            set { SetPropertyValue<string>(nameof(RegionCode), ref fRegionCode, value); }
        }
        ZalleVel.MELRATRA.Countries fCountryId;
        /// <summary>
        /// Pairs with a collection on Countries under the same association name, and a null
        /// CountryId stores a null foreign key.
        /// </summary>
        [Association("CitiesReferencesCountries")]
        public ZalleVel.MELRATRA.Countries CountryId
        {
            get { return fCountryId; }
            set { SetPropertyValue<ZalleVel.MELRATRA.Countries>(nameof(CountryId), ref fCountryId, value); }
        }
        public Cities(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }

        public override string ToString()
        {
            return Name;
        }
    }

}
