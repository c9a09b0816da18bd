// Stand-in for the application server, which cannot be had here: hosts AppServerService until killed.
using System;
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
         AppServerService.Open(args[0], args[1]);
         Console.WriteLine("Stand-in application server at net.tcp://" + args[0] + "/" + args[1]);
         Thread.Sleep(Timeout.Infinite);
      }
   }
}
