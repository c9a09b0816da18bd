/*
 * Exposes a WCF service client to COM callers. Each public method turns COM variants such as
 * DBNull or boxed arrays into the typed arguments of IAppServerService, forwards the call over the
 * channel held in com, and turns errors into COMException. Set_Appserver must run first to build
 * the channel and remember its address, and ProgramLogin records its input so the session can be
 * rebuilt later. After a lost connection some methods call InicializaServer, which rebuilds the
 * channel, replays the stored login and retries the call once; the others only report the failure.
 * Dispose ends the channel.
 */
using System;
using System.Runtime.InteropServices;
using System.ServiceModel;
using KactusDiscovery;


namespace AppServerComBridge
{
/// <summary>
/// COM clients create this class by the ProgId below; AutoDual also publishes a class interface
/// holding every public method, including the data-provider ones.
/// </summary>
[ComVisible(true)]
[ClassInterface(ClassInterfaceType.AutoDual)]
[Guid("4D372F54-2210-48C4-9542-F59A71E742B9")]
[ProgId("KNmPrtprBD.KNmPrtpr")]
public class AppServerComProxy : IAppServerComProxy, Midas.IAppServer, IDisposable
{

   #region Campos

   /// <summary>
   /// Session-mode channel to the service; null until Set_Appserver runs, and any call made before
   /// then fails with a NullReferenceException that the general catch wraps in a COMException.
   /// </summary>
   private ServiceReference.IAppServerService com;

   /// <summary>
   /// Last input given to ProgramLogin, kept so InicializaServer can log in again on a new channel.
   /// </summary>
   private object g_data_in;
   /// <summary>
   /// Only used as out targets when InicializaServer replays the login; g_Txterror becomes the
   /// COMException message if that login returns 1.
   /// </summary>
   private object g_data_out;
   private string g_Txterror;

   /// <summary>
   /// Address values from the last Set_Appserver call, reused by InicializaServer to rebuild the
   /// channel.
   /// </summary>
   private string g_hostAndPort;
   private string g_servicePath;

   /// <summary>
   /// Fixed Spanish text saying the inactivity time was exceeded and asking the user to sign in
   /// again; several handlers add it after the exception's type name.
   /// </summary>
   readonly string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";
   
   #endregion


   #region Servicio Midas


   public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
   {
      // FaultException derives from CommunicationException, so it has to be caught first;
      // otherwise an error reported by the service would start a reconnect instead of being passed
      // on.
      try
       {
           object valor = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
           // A null result becomes DBNull.Value, which COM interop marshals as a VT_NULL variant
           // instead of an empty one.
           return valor ?? DBNull.Value;
       }
       catch (FaultException ex)
       {
           throw new COMException(ex.Message);
       }
       catch (CommunicationException)
       {
           // Rebuilds the channel and logs in again, then retries once. An exception from the
           // retry is thrown inside the catch block, so it reaches the COM caller unwrapped.
           InicializaServer();
           object valor = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
           return valor ?? DBNull.Value;
       }
       catch (TimeoutException)
       {
           InicializaServer();
           object valor = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
           return valor ?? DBNull.Value;
       }
       catch (Exception ex)
       {
           // The type's full name is joined to the message with no separator, for example
           // "System.InvalidCastException" followed directly by its text.
           throw new COMException(ex.GetType().FullName + ex.Message);
       }
   }


   public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
   {
       if(CommandText == null)
       {
           // A null command text is sent as an empty string.
           CommandText = "";
       }
       if(Params is DBNull)
       {
           // A DBNull Params becomes "" and is then wrapped below, so the service gets the
           // one-element array [""].
           Params = "";
       }
       object[] par;
       if(Params is object[] && !(Params is DBNull))
       {
           par = (object[]) Params;
       }
       else
       {
           // Any value that is not already an object[] is wrapped in a one-element array, so a
           // scalar 5 is sent as [5].
           par = new object[1];
           par[0] = Params;
       }
       try
       {
           object resultado = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref par, ref OwnerData);
           // The caller gets an empty string in Params, not the array the service sent back
           // through par.
           Params = "";
           return resultado;
       }
       catch (FaultException ex)
       {
           throw new COMException(ex.Message);
       }
       catch (CommunicationException)
       {
           InicializaServer();
           object resultado = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref par, ref OwnerData);
           Params = "";
           return resultado;
       }
       catch (TimeoutException)
       {
           InicializaServer();
           object resultado = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref par, ref OwnerData);
           Params = "";
           return resultado;
       }
       catch (Exception ex)
       {
           throw new COMException(ex.GetType().FullName + ex.Message);
       }
   }


   public object AS_DataRequest(string ProviderName, object Data)
   {
       object[] data;
       // This cast happens outside the try block, so a non-array Data reaches COM as a bare
       // InvalidCastException instead of a COMException.
       if(!(Data is DBNull))
       {
           data = (object[]) Data;
       }
       else
       {
           data = new object[1];
           data[0] = "";
       }
       try
       {
           return com.AS_DataRequest(ProviderName, data);
       }
       catch (FaultException ex)
       {
           throw new COMException(ex.Message);
       }
       catch (CommunicationException)
       {
           InicializaServer();
           return com.AS_DataRequest(ProviderName, data);
       }
       catch (TimeoutException ex)
       {
           // Unlike the communication case, a timeout here is not retried and reports the type
           // name plus the inactivity message.
           throw new COMException(ex.GetType().FullName + Message);
       }
       catch (Exception ex)
       {
           throw new COMException(ex.GetType().FullName + ex.Message);
       }
   }

   public object AS_GetProviderNames()
   {
      try
       {
           return com.AS_GetProviderNames();
       }

       catch (FaultException ex)
        {
            throw new COMException(ex.Message);
        }
       catch (CommunicationException)
       {
           InicializaServer();
           return com.AS_GetProviderNames();
       }
        catch (TimeoutException ex)
        {
            throw new COMException(ex.GetType().FullName + Message);
        }
      catch (Exception ex)
       {
           throw new COMException(ex.GetType().FullName + ex.Message);
       }      
   }

   public object AS_GetParams(string ProviderName, ref object OwnerData)
   {
      try
       {
           return com.AS_GetParams(ProviderName, ref OwnerData);
       }
       catch (FaultException ex)
       {
           throw new COMException(ex.Message);
       }
       catch (CommunicationException)
       {
           InicializaServer();
           return com.AS_GetParams(ProviderName, ref OwnerData);
       }
       catch (TimeoutException ex)
       {
           throw new COMException(ex.GetType().FullName + Message);
       }
       catch (Exception ex)
       {
           throw new COMException(ex.GetType().FullName + ex.Message);
       }      
   }

   public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
   {
      try
       {
           return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
       }
       catch (FaultException ex)
       {
           throw new COMException(ex.Message);
       }
       catch (CommunicationException)
       {
           InicializaServer();
           return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
       }
       catch (TimeoutException ex)
       {
           throw new COMException(ex.GetType().FullName + Message);
       }
       catch (Exception ex)
       {
           throw new COMException(ex.GetType().FullName + ex.Message);
       }
   }


   public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
   {
      try
       {
           // None of the failures here reconnect; a CommunicationException is only reported with
           // its own message.
           com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData); 
       }
       catch (FaultException ex)
       {
           throw new COMException(ex.Message);
       }
       catch (CommunicationException ex)
       {
           throw new COMException(ex.Message);
       }
       catch (TimeoutException ex)
       {
           throw new COMException(ex.GetType().FullName + Message);
       }
       catch (Exception ex)
       {
           throw new COMException(ex.GetType().FullName + ex.Message);
       }        
   }

   #endregion


   #region Servicio Kactus


   public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
   {
       try
       {
           // Saved before the call, so even a failed login leaves this input available for later
           // replays.
           g_data_in = p_data_in;
           var data = (object[])p_data_in;
           int res = com.ProgramLogin(data, out object[] resultado, out p_txtError);
           p_data_out = resultado;
           return res;
       }
       catch (FaultException ex)
       {
           throw new COMException(ex.Message);
       }
       catch (CommunicationException ex)
       {
           // Communication failures and timeouts do not throw here. They return 0, a boxed 0 in
           // p_data_out and the exception text in p_txtError, so InicializaServer reads them as a
           // login that did not return 1.
           p_data_out = 0;
           p_txtError = ex.Message;
           return 0;
       }
       catch (TimeoutException ex)
       {
           p_data_out = 0;
           p_txtError = ex.Message;
           return 0;
       }
       catch (Exception ex)
       {
           throw new COMException(ex.Message);
       }
   }


   public int Generic(object pDataIN, out object pDataOUT)
   {
       object[] dat;
       // A DBNull input is sent as [""]; any other value must be an object[], and this cast sits
       // outside the try block.
       if(pDataIN is DBNull)
       {
           dat = new object[1];
           dat[0] = "";
       }
       else
       {
           dat = (object[]) pDataIN;
       }
       try
       {
           object[] data;
           int res = com.Generic(dat, out data);
           pDataOUT = data;
           return res;
       }
       catch (FaultException ex)
       {
           throw new COMException(ex.Message);
       }
       catch (CommunicationException ex)
       {
           throw new COMException(ex.GetType().FullName + Message);
       }
       catch (TimeoutException ex)
       {
           throw new COMException(ex.GetType().FullName + Message);
       }
       catch (Exception ex)
       {
           throw new COMException(ex.GetType().FullName + ex.Message);
       }
   }


   public DateTime BuscarFechaServidor()
   {
       try
       {
           return com.BuscarFechaServidor();
       }
       catch (FaultException ex)
       {
           throw new COMException(ex.Message);
       }
       catch (CommunicationException ex)
       {
           // The handlers in this region put two spaces between the type name and the message.
           throw new COMException(ex.GetType().FullName + "  " + Message);
       }
       catch (TimeoutException ex)
       {
           throw new COMException(ex.GetType().FullName + "  " + Message);
       }
       catch (Exception ex)
       {
           throw new COMException(ex.GetType().FullName + "  " + ex.Message);
       }
   }


   public void ActualizarSalidas(string pStCodProg)
   {
       try
       {
           com.ActualizarSalidas(pStCodProg);
       }
       catch (FaultException ex)
       {
           throw new COMException(ex.Message);
       }
       catch (CommunicationException ex)
       {
           throw new COMException(ex.GetType().FullName + "  " + Message);
       }
       catch (TimeoutException ex)
       {
           throw new COMException(ex.GetType().FullName + "  " + Message);
       }
       catch (Exception ex)
       {
           throw new COMException(ex.GetType().FullName + "  " + ex.Message);
       }
   }


   public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT)
   {
       try
       {
           var arrProg = (object[])pArrPrograma;
           com.BuscarPathProgramaArreglo(arrProg, pStParams, pStTipUsua, pStCodUsua, out object[] res);
           pDataOUT = res;
       }
       catch (FaultException ex)
       {
           throw new COMException(ex.Message);
       }
       catch (CommunicationException ex)
       {
           throw new COMException(ex.GetType().FullName + "  " + Message);
       }
       catch (TimeoutException ex)
       {
           throw new COMException(ex.GetType().FullName + "  " + Message);
       }
       catch (Exception ex)
       {
           throw new COMException(ex.GetType().FullName + "  " + ex.Message);
       }
   }


   public int GenerarRMT(object pDataIN)
   {
       try
       {
           var data = (object[])pDataIN;
           return com.GenerarRMT(data);
       }
       catch (FaultException ex)
       {
           throw new COMException(ex.Message);
       }
       catch (CommunicationException ex)
       {
           throw new COMException(ex.GetType().FullName + "  " + Message);
       }
       catch (TimeoutException ex)
       {
           throw new COMException(ex.GetType().FullName + "  " + Message);
       }
       catch (Exception ex)
       {
           throw new COMException(ex.GetType().FullName + "  " + ex.Message);
       }
   }


   public void AsignaEmpresa(object pDataIN)
   {
       try
       {
           var data = (object[])pDataIN;
           com.AsignaEmpresa(data);
       }
       catch (FaultException ex)
       {
           throw new COMException(ex.Message);
       }
       catch (CommunicationException ex)
       {
           throw new COMException(ex.GetType().FullName + "  " + Message);
       }
       catch (TimeoutException ex)
       {
           throw new COMException(ex.GetType().FullName + "  " + Message);
       }
       catch (Exception ex)
       {
           throw new COMException(ex.GetType().FullName + "  " + ex.Message);
       }
   }

    
   public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
   {
       try
       {
           var data = (object[])pDataIN;
           int res = com.EjecutarSQL(data, out object[] resultado, out pStError);
           pDataOUT = resultado;
           return res;
       }
       catch (FaultException ex)
       {
           throw new COMException(ex.Message);
       }
       catch (CommunicationException)
       {
           InicializaServer();
           // The input is cast again because the array from the try block is out of scope in this
           // handler.
           var data = (object[])pDataIN;
           int res = com.EjecutarSQL(data, out object[] resultado, out pStError);
           pDataOUT = resultado;
           return res;

       }
       catch (TimeoutException)
       {
           InicializaServer();
           var data = (object[])pDataIN;
           int res = com.EjecutarSQL(data, out object[] resultado, out pStError);
           pDataOUT = resultado;
           return res;
       }
       catch (Exception ex)
       {
           throw new COMException(ex.GetType().FullName + "  " + ex.Message);
       }
   }

   #endregion

   /// <summary>
   /// COM activation needs a public parameterless constructor; the channel is only built later by
   /// Set_Appserver.
   /// </summary>
   public AppServerComProxy()
   {
   }

   /// <summary>
   /// Rebuilds the channel from the stored address and replays ProgramLogin with the stored input.
   /// A result of 1 throws that login's error text. ProgramLogin never calls this method, so the
   /// replay cannot loop.
   /// </summary>
   void InicializaServer()
   {
      Set_Appserver(g_hostAndPort, g_servicePath);
      if (ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1)
      {
          throw new COMException(g_Txterror);
      }
   }

   /// <summary>
   /// Each call creates a new channel from the two values and stores them for later reconnects; the
   /// previous channel, often faulted, is aborted.
   /// </summary>
   public void Set_Appserver(string hostAndPort, string servicePath)
   {
      // Stored before the channel is built, so a later reconnect uses these values even if
      // building the channel fails.
      g_hostAndPort = hostAndPort;
      g_servicePath = servicePath;
      if (com != null)
      {
         ((IClientChannel)com).Abort();
      }
      ServiceWrapper<ServiceReference.IAppServerService> wrapper = new ServiceWrapper<ServiceReference.IAppServerService>(hostAndPort, servicePath);
      com = wrapper.Channel;
   }

   void OnChannelFaulted(Object sender, EventArgs e)
   {
   }

   /// <summary>
   /// A faulted WCF channel throws if closed, so it is aborted instead; otherwise Close ends the
   /// session in order. The field is not cleared.
   /// </summary>
   public void Dispose()
   {
       if (com != null)
       {
           // Only the channel state decides between Abort and Close; a channel that is already
           // closed goes to the Close branch.
           if (((IClientChannel)com).State == CommunicationState.Faulted)
           {
               ((IClientChannel)com).Abort();
           }
           else
           {
               ((IClientChannel)com).Close();
           }
       }
   }

}

}
