// Stand-in for the Midas type library's interop assembly, which no package registry serves: it holds
// only the IAppServer interface that AppServerComProxy implements, as a plain .NET interface.

namespace Midas
{
   /// <summary>
   /// The Midas IAppServer members that a DataSnap client calls on its application server.
   /// </summary>
   public interface IAppServer
   {
      object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData);
      object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData);
      object AS_DataRequest(string ProviderName, object Data);
      object AS_GetProviderNames();
      object AS_GetParams(string ProviderName, ref object OwnerData);
      object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData);
      void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData);
   }
}
