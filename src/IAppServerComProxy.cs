/*
 * Publishes to COM, under a fixed interface identifier, the channel setup and the login and
 * application operations implemented by AppServerComProxy; the data-provider methods named AS_ are
 * not part of this interface.
 */
using System;
using System.Runtime.InteropServices;


namespace AppServerComBridge
{
   [ComVisible(true)]
   [Guid("FA836C74-27E2-4A41-BA6E-15D0D12FF4B4")]
   public interface IAppServerComProxy
   {
      void Set_Appserver(string hostAndPort, string servicePath);
      int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);
      int Generic(object pDataIN, out object pDataOUT);
      DateTime BuscarFechaServidor();
      void ActualizarSalidas(string pStCodProg);
      void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);
      int GenerarRMT(object pDataIN);
      void AsignaEmpresa(object pDataIN);
      int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
   }
}
