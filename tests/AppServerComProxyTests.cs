using System;
using Xunit;


namespace AppServerComBridge.Tests
{
   /// <summary>
   /// Drives AppServerComProxy as a COM client does.
   /// </summary>
   public class AppServerComProxyTests
   {
      [Fact]
      public void DataRequestRejectsDataThatIsNeitherDBNullNorArray()
      {
         var proxy = new AppServerComProxy();
         Assert.Throws<InvalidCastException>(() => proxy.AS_DataRequest("Provider", "not an array"));
      }
   }
}
