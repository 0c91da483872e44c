/*
 * Stores serial-number strings as child rows of one Movements record; each row gets a generated
 * Guid key, and its MovementId reference shares an association name with Movements.MovementSNs, so
 * XPO keeps the reference and that collection in step.
 */
using DevExpress.Xpo;
using System;
namespace ZalleVel.MELRATRA
{
    public class MovementSN : XPLiteObject
    {
        private Guid fMovementSNId;
        [Key(true)]
        public Guid MovementSNId
        {
            get { return fMovementSNId; }
            set { SetPropertyValue<Guid>("MovementSNId", ref fMovementSNId, value); }
        }

        private Movements fMovementId;
        [Association("MovementSNReferencesMovements")]
        public Movements MovementId
        {
            get { return fMovementId; }
            set { SetPropertyValue<Movements>("MovementId", ref fMovementId, value); }
        }

        private String fSN;
        public String SN
        {
            get { return fSN; }
            set { SetPropertyValue<String>("SN", ref fSN, value); }
        }

        public MovementSN(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }
    }
}
