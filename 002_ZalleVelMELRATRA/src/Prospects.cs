/*
 * Maps a prospect contact row with a generated Guid key, name, phone and email fields of fixed
 * maximum length, free-text notes and a nullable consent flag. The class has no associations, so
 * prospects stand alone and link to no other entity here.
 */
using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using System;

namespace ZalleVel.MELRATRA
{
    /// <summary>
    /// As an XPLiteObject, a prospect has no deferred-deletion or optimistic-lock columns.
    /// </summary>
    public class Prospects : XPLiteObject
    {
        public Prospects(Session session) : base(session)
        {
        }

        public override void AfterConstruction()
        {
            base.AfterConstruction();
        }

        System.Guid fProspectsId;
        /// <summary>
        /// Key(true) on a Guid makes XPO generate the id for a new prospect, so callers need not
        /// assign it.
        /// </summary>
        [Key(true)]
        public System.Guid ProspectsId
        {
            get
            {
                return fProspectsId;
            }
            set
            {
                SetPropertyValue<System.Guid>("ProspectsId", ref fProspectsId, value);
            }
        }
        /// <summary>
        /// FirstName and LastName allow up to 400 characters each, while Tel and Email allow 500.
        /// </summary>
        string fFirstName;
        [Size(400)]
        public string FirstName
        {
            get
            {
                return fFirstName;
            }
            set
            {
                SetPropertyValue<string>("FirstName", ref fFirstName, value);
            }
        }
        string fLastName;
        [Size(400)]
        public string LastName
        {
            get
            {
                return fLastName;
            }
            set
            {
                SetPropertyValue<string>("LastName", ref fLastName, value);
            }
        }
        string fTel;
        [Size(500)]
        public string Tel
        {
            get
            {
                return fTel;
            }
            set
            {
                SetPropertyValue<string>("Tel", ref fTel, value);
            }
        }
        string fEmail;
        [Size(500)]
        public string Email
        {
            get
            {
                return fEmail;
            }
            set
            {
                SetPropertyValue<string>("Email", ref fEmail, value);
            }
        }
        /// <summary>
        /// Notes has no Size attribute, so it gets XPO's default string length of 100 characters.
        /// </summary>
        string fNotes;
        public string Notes
        {
            get
            {
                return fNotes;
            }
            set
            {
                SetPropertyValue<string>("Notes", ref fNotes, value);
            }
        }
        /// <summary>
        /// Nullable, so null records that no answer was given, which differs from an explicit
        /// false.
        /// </summary>
        bool? fAuthSensitiveData;
        [Size(1)]
        public bool? AuthSensitiveData
        {
            get
            {
                return fAuthSensitiveData;
            }
            set
            {
                SetPropertyValue<bool?>("AuthSensitiveData", ref fAuthSensitiveData, value);
            }
        }
    }
}
