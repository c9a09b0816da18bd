// Stand-in for the application server, which cannot be had here: hosts AppServerService until killed.
using System;
using System.ServiceModel;
using System.Threading;


namespace AppServer
{
   public static class Program
   {
      /// <summary>
      /// Takes the two values a caller passes to Set_Appserver: host:port and the service's path.
      /// </summary>
      public static void Main(string[] args)
      {
         ServiceHost host = AppServerService.Open(args[0], args[1]);
         Console.WriteLine("Stand-in application server at " + host.Description.Endpoints[0].Address);
         Thread.Sleep(Timeout.Infinite);
      }
   }
}
