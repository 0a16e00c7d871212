/*
 * Declares the contract and message types for device event notifications. Each of the five
 * operations takes an unwrapped message contract with a single body member, so the SOAP body holds
 * that event object directly, with no extra operation wrapper. User events carry a typed UserEvent
 * with name, device, user, access type and card data, while device, workflow, log and credential
 * events all reuse DeviceEvent. Type, member and enum names become XML element and value names, so
 * renaming any of them changes which messages the service accepts.
 */
using System.ServiceModel;

// Service contract of the Solvimex device event service (the events a device pushes to the
// data server), as the generated proxy of the device SDK's WSDL names it.
namespace VelveTia.SolvimexSDK4._0._1.EventService
{
    [ServiceContract]
    public interface EventServicePortTypeCallback
    {
        [OperationContract]
        void deviceEventNotification(deviceEventNotification1 request);

        [OperationContract]
        void userEventNotification(userEventNotification1 request);

        [OperationContract]
        void workflowEventNotification(workflowEventNotification1 request);

        [OperationContract]
        void logEventNotification(logEventNotification1 request);

        [OperationContract]
        void credentialEventNotification(credentialEventNotification1 request);
    }

    /// <summary>
    /// These member names are the exact values a message must carry (login, logout, cardreading),
    /// and a value outside them fails deserialization.
    /// </summary>
    public enum UserEventName
    {
        login,
        logout,
        cardreading
    }

    public enum AccessType
    {
        card,
        pin,
        password
    }

    public class UserEvent
    {
        public UserEventName Name { get; set; }
        public string DeviceID { get; set; }
        public string UserName { get; set; }
        public AccessType AccessType { get; set; }
        public string CardInformation { get; set; }
    }

    /// <summary>
    /// Adds one more level, so a user event body reads userEventNotification then UserEvent, while
    /// the other notifications put DeviceEvent directly under their body member.
    /// </summary>
    public class userEventNotification
    {
        public UserEvent UserEvent { get; set; }
    }

    /// <summary>A device or log event: only its device and text are carried.</summary>
    public class DeviceEvent
    {
        public string DeviceID { get; set; }
        public string Name { get; set; }
        public string Text { get; set; }
    }

    [MessageContract(IsWrapped = false)]
    public class userEventNotification1
    {
        [MessageBodyMember]
        public userEventNotification userEventNotification;
    }

    [MessageContract(IsWrapped = false)]
    public class deviceEventNotification1
    {
        [MessageBodyMember]
        public DeviceEvent deviceEventNotification;
    }

    [MessageContract(IsWrapped = false)]
    public class workflowEventNotification1
    {
        [MessageBodyMember]
        public DeviceEvent workflowEventNotification;
    }

    [MessageContract(IsWrapped = false)]
    public class logEventNotification1
    {
        [MessageBodyMember]
        public DeviceEvent logEventNotification;
    }

    [MessageContract(IsWrapped = false)]
    public class credentialEventNotification1
    {
        [MessageBodyMember]
        public DeviceEvent credentialEventNotification;
    }
}
