/*
 * Each test hosts a fresh AppServerService on a free loopback port and drives an AppServerComProxy
 * against it as a COM client would. Most assertions compare results with the service's answer
 * line, "operation(arguments) user=... company=...", which shows what the proxy forwarded and what
 * the session holds. RestartServer drops every session while keeping the same address, so the
 * tests can check reconnection and login replay.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.ServiceModel;
using AppServer;
using Xunit;


namespace AppServerComBridge.Tests
{
   /// <summary>
   /// Drives AppServerComProxy as a COM client does, against the stand-in server hosted in this
   /// process on a free loopback port.
   /// </summary>
   public class AppServerComProxyTests : IDisposable
   {
      private readonly string address;
      private ServiceHost host;
      private readonly AppServerComProxy proxy = new AppServerComProxy();

      public AppServerComProxyTests()
      {
         // Port 0 lets the system pick a free port; the listener is stopped so that the service
         // host can bind that same port.
         var listener = new TcpListener(IPAddress.Loopback, 0);
         listener.Start();
         address = "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
         listener.Stop();
         host = AppServerService.Open(address, "AppServer");
      }

      public void Dispose()
      {
         // Abort ends the host at once, without Close's graceful wait for sessions the proxy may
         // still hold.
         host.Abort();
      }

      private void LogIn(string user)
      {
         proxy.Set_Appserver(address, "AppServer");
         Assert.Equal(0, proxy.ProgramLogin(new object[] { user }, out object dataOut, out string error));
      }

      private void RestartServer()
      {
         // Closing ends every session, so the reopened host starts with no user or company.
         host.Close();
         host = AppServerService.Open(address, "AppServer");
      }

      [Fact]
      public void DataRequestRejectsDataThatIsNeitherDBNullNorArray()
      {
         // No Set_Appserver is called here, so the expected InvalidCastException comes from the
         // argument itself.
         Assert.Throws<InvalidCastException>(() => proxy.AS_DataRequest("Provider", "not an array"));
      }

      [Fact]
      public void LoginReturnsUserAndRefusesAnEmptyOne()
      {
         proxy.Set_Appserver(address, "AppServer");
         Assert.Equal(0, proxy.ProgramLogin(new object[] { "ana" }, out object dataOut, out string error));
         Assert.Equal(new object[] { "ana" }, dataOut);
         Assert.Equal(1, proxy.ProgramLogin(new object[] { "" }, out dataOut, out error));
         Assert.Equal("No user was given", error);
         // Calling Set_Appserver again for each login must leave only one established connection
         // to the service, as the last assertion checks.
         LogIn("bea");
         LogIn("ana");
         Assert.Single(IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpConnections(), c => c.State == TcpState.Established && c.RemoteEndPoint.ToString() == address);
      }

      [Fact]
      public void MidasReadsForwardTheirInput()
      {
         LogIn("ana");
         object parameters = DBNull.Value;
         object ownerData = "owner";
         object records = proxy.AS_GetRecords("Employees", 7, out int recsOut, 1, null, ref parameters, ref ownerData);
         // A null CommandText prints as empty, DBNull parameters arrive as an empty array "[]",
         // and company stays empty without AsignaEmpresa.
         Assert.Equal("AS_GetRecords(Employees, 7, 1, , []) user=ana company=", records);
         Assert.Equal(7, recsOut);
         Assert.Equal("", parameters);
         Assert.Equal("AS_GetProviderNames() user=ana company=", proxy.AS_GetProviderNames());
         Assert.Equal("AS_GetParams(Employees, owner) user=ana company=", proxy.AS_GetParams("Employees", ref ownerData));
         Assert.Equal("AS_RowRequest(Employees, row, 2, owner) user=ana company=", proxy.AS_RowRequest("Employees", "row", 2, ref ownerData));
         Assert.Equal("AS_DataRequest(Employees, []) user=ana company=", proxy.AS_DataRequest("Employees", DBNull.Value));
         Assert.Equal("AS_DataRequest(Employees, [a, 1]) user=ana company=", proxy.AS_DataRequest("Employees", new object[] { "a", 1 }));
      }

      [Fact]
      public void MidasWritesReachTheServer()
      {
         LogIn("ana");
         object ownerData = "";
         // The service returns null, which the caller sees as DBNull, and puts its answer line
         // into OwnerData.
         Assert.Equal(DBNull.Value, proxy.AS_ApplyUpdates("Employees", "delta", 5, out int errorCount, ref ownerData));
         Assert.Equal(0, errorCount);
         Assert.Equal("AS_ApplyUpdates(Employees, delta, 5) user=ana company=", ownerData);
         object parameters = "p";
         proxy.AS_Execute("Employees", "DELETE", ref parameters, ref ownerData);
         Assert.Equal("AS_Execute(Employees, DELETE, p) user=ana company=", ownerData);
      }

      [Fact]
      public void BusinessCallsForwardTheirInput()
      {
         LogIn("ana");
         proxy.AsignaEmpresa(new object[] { "acme" });
         // The count 1 and the empty argument list mean a DBNull input reaches the service as a
         // one-item array whose item prints as empty.
         Assert.Equal(1, proxy.Generic(DBNull.Value, out object dataOut));
         Assert.Equal(new object[] { "Generic() user=ana company=acme" }, dataOut);
         Assert.Equal(0, proxy.EjecutarSQL(new object[] { "SELECT 1" }, out dataOut, out string error));
         Assert.Equal(new object[] { "EjecutarSQL(SELECT 1) user=ana company=acme" }, dataOut);
         // The service answers with its line's length: 10 for GenerarRMT, 6 for "(1, 2)", 9 for "
         // user=ana" and 13 for " company=acme", so 38.
         Assert.Equal("GenerarRMT(1, 2) user=ana company=acme".Length, proxy.GenerarRMT(new object[] { 1, 2 }));
         proxy.BuscarPathProgramaArreglo(new object[] { "P1" }, "x", "A", "u1", out dataOut);
         Assert.Equal(new object[] { "BuscarPathProgramaArreglo([P1], x, A, u1) user=ana company=acme" }, dataOut);
         proxy.ActualizarSalidas("P1");
         Assert.Equal("No program code was given", Assert.Throws<COMException>(() => proxy.ActualizarSalidas("")).Message);
         Assert.InRange(proxy.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
      }

      [Fact]
      public void ServiceFaultReachesCallerAsComException()
      {
         LogIn("ana");
         object ownerData = "";
         Assert.Equal("No provider was named", Assert.Throws<COMException>(() => proxy.AS_GetParams("", ref ownerData)).Message);
      }

      [Fact]
      public void LostConnectionReconnectsAndReplaysLogin()
      {
         LogIn("ana");
         RestartServer();
         object parameters = DBNull.Value;
         object ownerData = "";
         // The new session starts with no user, so "user=ana" shows the proxy reconnected and sent
         // the login again before this call.
         Assert.Equal("AS_GetRecords(Employees, 1, 0, q, []) user=ana company=", proxy.AS_GetRecords("Employees", 1, out int recsOut, 0, "q", ref parameters, ref ownerData));
         RestartServer();
         proxy.EjecutarSQL(new object[] { "SELECT 1" }, out object dataOut, out string error);
         Assert.Equal(new object[] { "EjecutarSQL(SELECT 1) user=ana company=" }, dataOut);
         RestartServer();
         // After a third restart the test expects the call to fail with a COMException instead of
         // reconnecting.
         Assert.Throws<COMException>(() => proxy.Generic(DBNull.Value, out dataOut));
      }

      [Fact]
      public void DisposeClosesTheSession()
      {
         LogIn("ana");
         proxy.Dispose();
         // Once disposed, the proxy is expected to fail calls with a COMException rather than open
         // a new session.
         Assert.Throws<COMException>(() => proxy.BuscarFechaServidor());
      }
   }
}
