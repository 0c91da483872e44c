/*
 * Reads, creates or updates, dismisses and soft-deletes store notifications kept as XPO objects in
 * one unit of work. Listing filters by state and an optional store, puts newest first and maps
 * each object to a DTO with UTC kinds restored. Creation resolves a store by id, then by external
 * code, reuses notifications that share the external key, and otherwise creates one notification
 * for the resolved store or one per store. All create and update paths fill fields through
 * CreateUpdateXpo and finish with a single commit on the shared unit of work.
 */
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;
using System.Linq.Expressions;
using SydaBex.Interfaces;

namespace SydaBex.Services
{
    public class NotificationService : BaseService, ICruService<NotificationDto, Guid, DateListFilter>
    {
        /// <summary>
        /// Bound to the constructor's unit of work, so the stores it yields can be assigned to
        /// notifications of the same session; it serves both the store lookups and the
        /// one-per-store fan-out.
        /// </summary>
        XPCollection<Stores> storesXpo;

        public NotificationService(UnitOfWork unitOfWork) : base(unitOfWork)
        {
            this.storesXpo = new XPCollection<Stores>(unitOfWork);
        }

        public async Task<List<NotificationDto>> GetListAsync(DateListFilter input)
        {

            // A null Storeid turns off the store filter, and notifications with no store match any
            // Storeid, so they show for every store. Top must have a value because it is read
            // through Value without a check.
            var notificationList = await unitOfWork.Query<Notifications>()
                                    .Where(x => x.State == input.State && (input.Storeid == null || x.StoreId == null ||
                                    x.StoreId.StoreId == input.Storeid))
                                    .OrderByDescending(x => x.CreateTimeUtc)
                                    .Take(input.Top.Value)
                                    .ToListAsync();

            var result =  new List<NotificationDto>();
            foreach (var xpo in notificationList)
            {
                // SpecifyKind relabels the stored times as UTC without shifting the clock value;
                // the nullable times stay null when absent.
                result.Add(new NotificationDto
                {
                    NotificationId = xpo.NotificationId,
                    StoreId = xpo.StoreId?.StoreId,
                    StoreExternalCode = xpo.StoreId?.ExternalCode,
                    Type = xpo.Type,
                    Subject = xpo.Subject,
                    Body = xpo.Body,
                    Sender = xpo.Sender,
                    State = xpo.State,
                    CreateTimeUtc = DateTime.SpecifyKind(xpo.CreateTimeUtc, DateTimeKind.Utc),
                    DismissTimeUtc = xpo.DismissTimeUtc.HasValue ? DateTime.SpecifyKind(xpo.DismissTimeUtc.Value, DateTimeKind.Utc) : null,
                    ExpiresAtUtc = xpo.ExpiresAtUtc.HasValue ? DateTime.SpecifyKind(xpo.ExpiresAtUtc.Value, DateTimeKind.Utc) : null,
                    ExternalKey = xpo.ExternalKey,
                    DismissCashRegister = xpo.DismissCashRegister,
                    DismissUserId = xpo.DismissUserId?.Oid                    
                });
            }
            return result;
        }

        public async Task<Notifications> CreateUpdateAsync(CreateNotificationDto createNotificationDto)
        {
            if (createNotificationDto == null)
            {
                throw new ArgumentException("NotificationDto cannot be null");
            } 

            // The id is tried first, and the external code only when the id finds nothing; for
            // example, an unknown id with a known code still resolves through the code.
            var storeXpo = storesXpo.FirstOrDefault(x => x.StoreId == createNotificationDto.StoreId);
            if (storeXpo == null)
            {
                storeXpo = storesXpo.FirstOrDefault(x => x.ExternalCode == createNotificationDto.StoreExternalCode);
            }
            //if the storeId is not null but is not found in IPOS then is a bad request
            if (storeXpo == null)
            {
                // When neither identifier is sent, a null store is allowed and means the
                // notification targets all stores.
                if (createNotificationDto.StoreId != null || createNotificationDto.StoreExternalCode != null)
                {
                    throw new AppException("ERR_ORD_STORECODE_NOTFOUND", "Notifications.StoreId " + createNotificationDto.StoreId + " OR Notifications.StoreExternalCode " + createNotificationDto.StoreExternalCode + " not found in IPOS!");
                }
            }

            List<Notifications> notifications = new List<Notifications>();

            // Without an external key the list stays empty, so the request always takes the create
            // branch.
            if (createNotificationDto.ExternalKey != null)
            {
                notifications = await unitOfWork.Query<Notifications>().Where(x => x.ExternalKey == createNotificationDto.ExternalKey).ToListAsync();
            }  
            
            if (notifications != null && notifications.Count > 0)
            {
                if (storeXpo != null)
                {
                    // With a resolved store, only the keyed notification of that store is updated;
                    // if the key exists only under other stores, a new notification with that key
                    // is created for this store.
                    notifications = notifications.Where(x => x.StoreId == storeXpo).ToList();
                    Notifications notification = notifications.FirstOrDefault();
                    if (notification == null)
                    {
                        notification = new Notifications(this.unitOfWork);
                        notification.NotificationId = Guid.NewGuid();
                        notification.ExternalKey = createNotificationDto.ExternalKey;
                        // Adding the new object to the list makes the final First() return it.
                        notifications.Add(notification);
                    }
                    notification.StoreId = storeXpo;
                    CreateUpdateXpo(createNotificationDto, notification);
                }
                else
                {
                    // Without a store, every notification sharing the key is updated, whatever its
                    // store.
                    foreach (var notificationN in notifications)
                    {
                        CreateUpdateXpo(createNotificationDto, notificationN);
                    }
                }

                await unitOfWork.CommitChangesAsync();
                // When several notifications were updated, only the first is returned.
                return notifications.First();

            }
            else
            {
                Notifications notification = null;           
                if (storeXpo != null)
                {
                    notification = new Notifications(this.unitOfWork);
                    notification.NotificationId = Guid.NewGuid();
                    notification.StoreId = storeXpo;

                    CreateUpdateXpo(createNotificationDto, notification);
                    notification.ExternalKey = createNotificationDto.ExternalKey;

                }
                else
                {
                    // One notification per store is created, all sharing the same key, and the
                    // last one created is returned; with no stores at all the result is null.
                    foreach (var storeXpoN in storesXpo)
                    {
                        notification = new Notifications(this.unitOfWork);
                        notification.NotificationId = Guid.NewGuid();
                        notification.StoreId = storeXpoN;

                        CreateUpdateXpo(createNotificationDto, notification);
                        notification.ExternalKey = createNotificationDto.ExternalKey;
                    }
                }
                await unitOfWork.CommitChangesAsync();
                return notification;
            }
        }

        private static void CreateUpdateXpo(CreateNotificationDto createNotificationDto, Notifications notification)
        {
            notification.Type = createNotificationDto.Type;
            notification.Subject = createNotificationDto.Subject;
            notification.Body = createNotificationDto.Body;
            notification.Sender = createNotificationDto.Sender;
            // Each create or update resets State to New and CreateTimeUtc to now, so resending a
            // dismissed notification makes it new again.
            notification.State = Convert.ToString(States.New);
            notification.CreateTimeUtc = DateTime.UtcNow;
            // ExpiresAtUtc is required here; ToUniversalTime treats values of unspecified kind as
            // local time before converting them.
            notification.ExpiresAtUtc = createNotificationDto.ExpiresAtUtc.Value.ToUniversalTime();
        }      

        public async Task DismissAsync(Guid notificationId, DismissNotificationDTO dismissNotificationDTO)
        {
            // The user is checked before the notification, so a missing user leaves the
            // notification unchanged.
            var user = await unitOfWork.Query<SecuritySystemUser>().FirstOrDefaultAsync(x => x.Oid == dismissNotificationDTO.UserId);
            if (user == null)
            {                
                throw new Exception($"The User with userId {dismissNotificationDTO.UserId} was not found in MELRATRA");
            }
            var notificationXpo = await unitOfWork.Query<Notifications>().FirstOrDefaultAsync(x => x.NotificationId == notificationId);
            if (notificationXpo == null)
            {
                throw new Exception($"The Notification with notificationId {notificationId} was not found in MELRATRA");
            }
            notificationXpo.DismissTimeUtc = DateTime.UtcNow;
            notificationXpo.DismissCashRegister = dismissNotificationDTO.CashRegister;
            notificationXpo.DismissUserId = await unitOfWork.Query<SecuritySystemUser>().FirstOrDefaultAsync(x => x.Oid == dismissNotificationDTO.UserId);
            notificationXpo.State = Convert.ToString(States.Dismiss);
            await unitOfWork.CommitChangesAsync();
        }

        public async Task DeleteAsync(Guid notificationId)
        {
            var notificationXpo = await unitOfWork.Query<Notifications>().FirstOrDefaultAsync(x => x.NotificationId == notificationId);
            if (notificationXpo == null)
            {
                throw new Exception($"The Notification with notificationId {notificationId} was not found in MELRATRA");
            }
            // The delete is soft: the row stays and only its state changes, so GetListAsync
            // returns it only when asked for the Deleted state.
            notificationXpo.State = Convert.ToString(States.Deleted);
            await unitOfWork.CommitChangesAsync();
        }

        /// <summary>
        /// These interface members are not supported by this service and always throw
        /// NotSupportedException.
        /// </summary>
        public Task<NotificationDto> GetAsync(Guid id)
        {
            throw new NotSupportedException();
        }

        public Task<NotificationDto> CreateUpdateAsync(NotificationDto input)
        {
            throw new NotSupportedException();
        }
    }
}
