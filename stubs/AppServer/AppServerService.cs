// Stand-in for the application server, which cannot be had here: it keeps a session's user and
// company and answers each call with what reached it, so a caller sees what the proxy passed on.
using System;
using System.Linq;
using System.ServiceModel;
using AppServerComBridge.ServiceReference;


namespace AppServer
{
   /// <summary>
   /// One instance a session. An object result is always a string, number, date or byte[], since
   /// Mono's serializer ignores the contract's ServiceKnownType.
   /// </summary>
   [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
   public class AppServerService : IAppServerService
   {
      private object user;
      private object company;

      /// <summary>
      /// Hosts the service on NetTcpBinding at net.tcp://{hostAndPort}/{servicePath}, as Set_Appserver calls it.
      /// </summary>
      public static ServiceHost Open(string hostAndPort, string servicePath)
      {
         var host = new ServiceHost(typeof(AppServerService));
         host.AddServiceEndpoint(typeof(IAppServerService), new NetTcpBinding(SecurityMode.None), "net.tcp://" + hostAndPort + "/" + servicePath);
         host.Open();
         return host;
      }

      public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
      {
         OwnerData = Answer("AS_ApplyUpdates", Provider(ProviderName), Delta, MaxErrors);
         ErrorCount = 0;
         return null;
      }

      public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
      {
         RecsOut = Count;
         return Answer("AS_GetRecords", Provider(ProviderName), Count, Options, CommandText, Params);
      }

      public object AS_DataRequest(string ProviderName, object[] Data)
      {
         return Answer("AS_DataRequest", Provider(ProviderName), Data);
      }

      public object AS_GetProviderNames()
      {
         return Answer("AS_GetProviderNames");
      }

      public object AS_GetParams(string ProviderName, ref object OwnerData)
      {
         return Answer("AS_GetParams", Provider(ProviderName), OwnerData);
      }

      public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
      {
         return Answer("AS_RowRequest", Provider(ProviderName), Row, RequestType, OwnerData);
      }

      public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
      {
         OwnerData = Answer("AS_Execute", Provider(ProviderName), CommandText, Params);
      }

      public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
      {
         Answer("ProgramLogin", (object)pDataIN);
         if (pDataIN == null || pDataIN.Length == 0 || string.IsNullOrEmpty(Convert.ToString(pDataIN[0])))
         {
            pDataOUT = null;
            pStError = "No user was given";
            return 1;
         }
         user = pDataIN[0];
         pDataOUT = new object[] { user };
         pStError = "";
         return 0;
      }

      public int Generic(object[] pDataIN, out object[] pDataOUT)
      {
         pDataOUT = new object[] { Answer("Generic", pDataIN) };
         return pDataIN.Length;
      }

      public DateTime BuscarFechaServidor()
      {
         Answer("BuscarFechaServidor");
         return DateTime.Now;
      }

      public void ActualizarSalidas(string pStCodProg)
      {
         Answer("ActualizarSalidas", pStCodProg);
         if (string.IsNullOrEmpty(pStCodProg))
         {
            throw new FaultException("No program code was given");
         }
      }

      public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
      {
         pDataOUT = new object[] { Answer("BuscarPathProgramaArreglo", pArrPrograma, pStParams, pStTipUsua, pStCodUsua) };
      }

      /// <summary>
      /// Answers with the length of its answer line, so the number depends on the input and the session.
      /// </summary>
      public int GenerarRMT(object[] pDataIN)
      {
         return Answer("GenerarRMT", pDataIN).Length;
      }

      public void AsignaEmpresa(object[] pDataIN)
      {
         company = pDataIN[0];
         Answer("AsignaEmpresa", pDataIN);
      }

      public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
      {
         pDataOUT = new object[] { Answer("EjecutarSQL", pDataIN) };
         pStError = "";
         return 0;
      }

      /// <summary>
      /// An AS_* call names its provider; an empty one is a fault, as on a server with no such provider.
      /// </summary>
      private static string Provider(string providerName)
      {
         if (string.IsNullOrEmpty(providerName))
         {
            throw new FaultException("No provider was named");
         }
         return providerName;
      }

      /// <summary>
      /// Prints the call with what reached it and the session's user and company, and returns that line.
      /// </summary>
      private string Answer(string operation, params object[] received)
      {
         string line = operation + "(" + string.Join(", ", received.Select(Show)) + ") user=" + user + " company=" + company;
         Console.WriteLine(line);
         return line;
      }

      private static string Show(object value)
      {
         var items = value as object[];
         return items == null ? Convert.ToString(value) : "[" + string.Join(", ", items.Select(Show)) + "]";
      }
   }
}
