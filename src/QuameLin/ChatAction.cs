#define UNIX
#define ANDROID
using System;
using System.Collections.Generic;
using StructuriesObjects;

//create, update, delete, list, get, + odpovedi na tyto akce, + popis objektu
namespace QuameLin
{
    public class LoadingCreate : ServerRequest
    {
        public Loading loading = new Loading();
    }

    public class LoadingCreateResponse : BagerResponse<Loading>
    {
    }

    public class LoadingUpdate : ServerRequest
    {
        public Loading loading;
    }

    public class LoadingUpdateResponse : BagerResponse<Loading>
    {
    }

    public class LoadingDelete : ServerRequest
    {
        public List<int> Loading_id = new List<int>();
    }

    public class LoadingDeleteResponse : BagerResponse<Loading>
    {
    }

    public class LoadingList : ServerRequest
    {
    }

    public class LoadingListResponse : BagerResponse<Loading>
    {
    }

    public class ChatTransportCreate : ServerRequest
    {
        public ChatTransport chattransport = new ChatTransport();
    }

    public class ChatTransportCreateResponse : BagerResponse<ChatTransport>
    {
    }

    public class ChatTransportList : ServerRequest
    {
    }

    public class ChatTransportListResponse : BagerResponse<ChatTransport>
    {
    }

    public class ChatCreate : ServerRequest
    {
        public Chat chat = new Chat();
    }

    public class ChatCreateResponse : BagerResponse<Chat>
    {
    }

    public class ChatUpdate : ServerRequest
    {
        public Chat chat;
    }

    public class ChatUpdateResponse : BagerResponse<Chat>
    {
    }

    public class ChatDelete : ServerRequest
    {
        public List<int> chat_id = new List<int>();
    }

    public class ChatDeleteResponse : BagerResponse<Chat>
    {
    }

    public class ChatMessageTransportCreate : ServerRequest
    {
        public ChatMessageTransport chatmessagetransport = new ChatMessageTransport();
    }

    public class ChatMessageTransportCreateResponse : BagerResponse<ChatMessageTransport>
    {
    }

    public class ChatMessageCreate : ServerRequest
    {
        public ChatMessage chatmessage = new ChatMessage();
    }

    public class ChatMessageCreateResponse : BagerResponse<ChatMessage>
    {
    }

    public class ChatMessageUpdate : ServerRequest
    {
        public ChatMessage chatmessage;
    }

    public class ChatMessageUpdateResponse : BagerResponse<ChatMessage>
    {
    }

    public class ChatMessageDelete : ServerRequest
    {
        public List<int> chatmessage_id = new List<int>();
    }

    public class ChatMessageDeleteResponse : BagerResponse<ChatMessage>
    {
    }

    public class ChatAttachmentTransportCreate : ServerRequest
    {
        public ChatAttachmentTransport chatattachmenttransport =new ChatAttachmentTransport();
    }

    public class ChatAttachmentTransportCreateResponse : BagerResponse<ChatAttachmentTransport>
    {
    }

    public class ChatAttachmentCreate : ServerRequest
    {
        public ChatAttachment chatattachment = new ChatAttachment();
    }

    public class ChatAttachmentCreateResponse : BagerResponse<ChatAttachment>
    {
    }

    public class ChatAttachmentUpdate : ServerRequest
    {
        public ChatAttachment chatattachment;
    }

    public class ChatAttachmentUpdateResponse : BagerResponse<ChatAttachment>
    {
    }

    public class ChatAttachmentDelete : ServerRequest
    {
        public List<int> chatattachment_id = new List<int>();
    }

    public class ChatAttachmentDeleteResponse : BagerResponse<ChatAttachment>
    {
    }

    public class ChatAttachmentUpload : ServerRequest
    {
    }

    public class FavoriteCreate : ServerRequest
    {
        public Favorite favorite = new Favorite();
    }

    public class FavoriteCreateResponse : BagerResponse<Favorite>
    {
    }

    public class FavoriteDelete : ServerRequest
    {
        public List<int> id_offer_wine = new List<int>();
    }

    public class FavoriteDeleteResponse : BagerResponse<Favorite>
    {
    }

    public class NewsletterCreate : ServerRequest
    {
    }

    public class NewslettersList : ServerRequest
    {
    }

    public class NewslettersListResponse : ServerResponse
    {
        public Dictionary<string, int> newsletter = new Dictionary<string, int>();
    }

    public class NewsletterDelete : ServerRequest
    {
        public string name;
    }

    public class NewsletterDeleteResponse : ServerResponse
    {
    }

    public class NotificationsList : ServerRequest
    {
    }

    public class NotificationsListResponse : ServerResponse
    {
        public Dictionary<int, Notification> NOTIFICATION = new Dictionary<int, Notification>();
    }

    public class NotificationRelease : ServerRequest
    {
        public List<int> id_notification = new List<int>();
    }

    public class NotificationReleaseResponse : BagerResponse<Notification>
    {
    }

    public class CockpitData : ServerRequest
    {
        public List<int> origins = new List<int>();
        public List<int> varieties = new List<int>();
        public bool euro;
        public DateTime from, to;
        public int type_average;
        public int x, y;
    }

    public class CockpitImage : CockpitData
    {
        public new int x, y;

        public override bool isBinary()
        {
            return true;
        }
    }

    public class RGB
    {
        public int red, green, blue, alpha;
    }

    public class CockpitDataResponse : ServerResponse
    {
        public Dictionary<string, CockpitRow> rows = new Dictionary<string, CockpitRow>();
    }

    public class CockpitRow
    {
        public int id_origin, id_variety;
        public RGB color;
        public Dictionary<DateTime, CockpitPoint> prices = new Dictionary<DateTime, CockpitPoint>();
    }

    public class CockpitPoint
    {
        public float price;
        public bool euro;
        public int x, y;
        public int id_origin, id_variety;
        public DateTime date;
        public int red, green, blue, alpha;
    }

    public class CockpitImageResponse : ServerResponse
    {

    }

    public class SendLog : ServerRequest
    {

    }

    #if ANDROID
        internal class zaindexujAttribute : System.Attribute
        {
        
        }
    #endif

    public class GTransportOffer
    {

        public string READ_STATE1 { get; set; }
        public int ID { get; set; }
        public string CREATED { get; set; }
        public string TRANSPORT_TYPE { get; set; }
        public string SOURCE_COUNTRY { get; set; }
        public string DESTINATION_COUNTRY { get; set; }
        public string CURRENCY { get; set; }
        public decimal PRICE { get; set; }
        public string UNIT { get; set; }
        public string CHAT { get; set; }
        public bool? SELECT { get; set; }
    }

    public class GOffers
    {
        public string READ_STATE1 { get; set; }
        public bool? MWNS { get; set; }
        public int ID { get; set; }
        public int V { get; set; }
        public string VARIETY { get; set; }
        public string QUANTITY { get; set; }
        public string ORIGIN { get; set; }
        public string CURRENCY { get; set; }
        public decimal PRICE { get; set; }
        public string PARITY { get; set; }
        public string PLACE { get; set; }
        public decimal ALCOHOL { get; set; }
        public bool? PUBLIC { get; set; }
        public string CHAT { get; set; }
        public bool? SELECT { get; set; }
    }
    public class GOffersC
    {
       
        public string READ_STATE1 { get; set; }
        public bool? MWNS { get; set; }
        public int ID { get; set; }
        public int V { get; set; }
        public string QUANTITY { get; set; }
        public string ORIGIN { get; set; }
        public string CURRENCY { get; set; }
        public decimal PRICE { get; set; }
        public string PARITY { get; set; }
        public string PLACE { get; set; }
        public string COLOR { get; set; }
        public bool? PUBLIC { get; set; }
        public string CHAT { get; set; }
        public bool? SELECT { get; set; }
    }
    public class GRequests
    {
        public string READ_STATE1 { get; set; }
        public bool? MWNS { get; set; }
        public int ID { get; set; }
        public int V { get; set; }
        public string VARIETY { get; set; }
        public string QUANTITY { get; set; }
        public string ORIGIN { get; set; }
        public string CURRENCY { get; set; }
        public decimal PRICE { get; set; }
        public string ALCOHOL { get; set; }
        public bool? OFFERS { get; set; }
        public bool? PUBLIC { get; set; }
        public string CHAT { get; set; }
        public bool? SELECT { get; set; }
    }
    public class GRequestsC
    {
        public string READ_STATE1 { get; set; }
        public bool? MWNS { get; set; }
        public int ID { get; set; }
        public int V { get; set; }
        public string QUANTITY { get; set; }
        public string ORIGIN { get; set; }
        public string CURRENCY { get; set; }
        public decimal PRICE { get; set; }
        public string COLOR { get; set; }
        public bool? OFFERS { get; set; }
        public bool? PUBLIC { get; set; }
        public string CHAT { get; set; }
        public bool? SELECT { get; set; }
    }
    public class GUsers
    {
        public string NEW1 { get; set; }
        public int ID { get; set; }
        public bool SELLER { get; set; }
        public bool BUYER { get; set; }
        public string E_MAIL { get; set; }
        public string NAME { get; set; }
        public string PHONE { get; set; }
        public string Company_NAME { get; set; }
        public bool ACTIVE { get; set; }
        public bool HIDE { get; set; }
        public string Send { get; set; }
        public string CHAT { get; set; }
        public bool SELECT { get; set; }
    }
    public class GMargins
    {
        public int IDORIGIN { get; set; }
        public string ORIGIN { get; set; }
        public string FLAG { get; set; }
        public string CC { get; set; }
        public string Q_RANGE { get; set; }
    }
    public class GFavorites
    {
        public string READ_STATE1 { get; set; }
        public bool? MWNS { get; set; }
        public int ID { get; set; }
        public int V { get; set; }
        public string VARIETY { get; set; }
        public string QUANTITY { get; set; }
        public string ORIGIN { get; set; }
        public string CURRENCY { get; set; }
        public string PRICE { get; set; }
        public string PARITY { get; set; }
        public string PLACE { get; set; }
        public string ALCOHOL { get; set; }
        public bool? PUBLIC { get; set; }
        public string CHAT { get; set; }
        public bool? SELECT { get; set; }
    }
    public class TestError : ServerRequest {


    }

    //for dropdown list
    public class Gcombo : IComparable<Gcombo>
    {
        public int key { get; set; }
        public string value { get; set; }
        public int por { get; set; }
        public int CompareTo(Gcombo other)
        {
            return this.por.CompareTo(other.por);
        }
    }
    public class Gcombo1 : IComparable<Gcombo1>
    {
        public int key { get; set; }
        public string value { get; set; }
        public int por { get; set; }
        public int CompareTo(Gcombo1 other)
        {
            return this.value.CompareTo(other.value);
        }
    }
    public class Glist : IComparable<Glist>
    {
        public int key { get; set; }
        public string value { get; set; }
        public int por { get; set; }
        public int wrr { get; set; }
        public int CompareTo(Glist other)
        {
            return this.por.CompareTo(other.por);
        }
    }
}
