/*
 * Runs one client session through AppServerComProxy: points it at host:port and the service path
 * from the arguments, logs in with the optional third argument, then reads the server date,
 * fetches records and runs SQL before disposing the proxy.
 */
using System;
using AppServerComBridge;


namespace Example
{
   /// <summary>
   /// Does what a COM client does: connect, log in, read, run SQL, release.
   /// Arguments: host:port, the service's path, the user.
   /// </summary>
   public static class Program
   {
      public static void Main(string[] args)
      {
         var proxy = new AppServerComProxy();
         proxy.Set_Appserver(args[0], args[1]);
         // A missing third argument sends an empty user, which the service shown refuses with a
         // nonzero result and an error text.
         int login = proxy.ProgramLogin(new object[] { args.Length > 2 ? args[2] : "" }, out object user, out string error);
         if (login != 0)
         {
            Console.WriteLine("Login refused: " + error);
            proxy.Dispose();
            return;
         }
         Console.WriteLine("Logged in as " + ((object[])user)[0]);
         Console.WriteLine("Server date: " + proxy.BuscarFechaServidor());
         object parameters = DBNull.Value;
         object ownerData = "";
         Console.WriteLine("Records: " + proxy.AS_GetRecords("Employees", 10, out int count, 0, "SELECT * FROM EMPLOYEE", ref parameters, ref ownerData) + " (" + count + ")");
         proxy.EjecutarSQL(new object[] { "SELECT COUNT(*) FROM EMPLOYEE" }, out object answer, out error);
         Console.WriteLine("EjecutarSQL: " + ((object[])answer)[0]);
         proxy.Dispose();
      }
   }
}
