/*
 * Persistent distribution header with a code, name, type code and creation time, owning its detail
 * rows through an association collection paired with DistributionDetails.DistributionId.
 */
using System;
using DevExpress.Xpo;


namespace ZalleVel.MELRATRA
{
    public class Distributions : XPLiteObject { public Distributions(Session session) : base(session) { }

        public override void AfterConstruction()
        {
            base.AfterConstruction();
        }

        int fDistributionId;
        [Key(true)]
        public int DistributionId
        {
            get { return fDistributionId; }
            set { SetPropertyValue("DistributionId", ref fDistributionId, value); }
        }

        string fCode;
        [Size(20)]
        public string Code
        {
            get { return fCode; }
            set { SetPropertyValue("Code", ref fCode, value); }
        }

        string fName;
        /// <summary>
        /// Name has no Size, so it takes XPO's default string length, unlike Code at 20 and
        /// TypeCode at 10.
        /// </summary>
        public string Name
        {
            get { return fName; }
            set { SetPropertyValue("Name", ref fName, value); }
        }

        System.DateTime fCreateTime;
        /// <summary>
        /// CreateTime is a non-nullable DateTime that AfterConstruction leaves unset, so a new
        /// distribution holds DateTime.MinValue until the caller assigns it.
        /// </summary>
        public System.DateTime CreateTime
        {
            get { return fCreateTime; }
            set { SetPropertyValue("CreateTime", ref fCreateTime, value); }
        }

        string fTypeCode;
        [Size(10)]
        public string TypeCode
        {
            get { return fTypeCode; }
            set { SetPropertyValue("TypeCode", ref fTypeCode, value); }
        }

        /// <summary>
        /// The collection is created and loaded on first access, and adding a detail here sets that
        /// detail's DistributionId to this distribution.
        /// </summary>
        [Association("DistributionDetailsReferencesDistributions")]
        public XPCollection<DistributionDetails> DistributionDetailsCollection
        {    
            get { return GetCollection<DistributionDetails>("DistributionDetailsCollection"); }
        }

    }

}
