using System.ServiceModel;


namespace KactusDiscovery
{
   /// <summary>
   /// Opens a session channel of contract T to the service at net.tcp://{hostAndPort}/{servicePath}.
   /// </summary>
   public class ServiceWrapper<T>
   {
      /// <summary>
      /// The channel created by the factory; it also implements IClientChannel.
      /// </summary>
      public T Channel { get; private set; }

      public ServiceWrapper(string hostAndPort, string servicePath)
      {
         // The contract requires sessions, which NetTcpBinding carries.
         var factory = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.None), new EndpointAddress("net.tcp://" + hostAndPort + "/" + servicePath));
         Channel = factory.CreateChannel();
      }
   }
}
