using System.ServiceModel;


namespace KactusDiscovery
{
   /// <summary>
   /// Opens a session channel of contract T to the service at net.tcp://{valueA}/{valueB}, where
   /// valueA is host:port and valueB the service's path.
   /// </summary>
   public class ServiceWrapper<T>
   {
      /// <summary>
      /// The channel created by the factory; it also implements IClientChannel.
      /// </summary>
      public T Channel { get; private set; }

      public ServiceWrapper(string valueA, string valueB)
      {
         // The contract requires sessions, which NetTcpBinding carries.
         var factory = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.None), new EndpointAddress("net.tcp://" + valueA + "/" + valueB));
         Channel = factory.CreateChannel();
      }
   }
}
