using System;

namespace Optimist.Class.Plugin {
   /// <summary>
   /// Internal by default, usable only within this assembly.
   /// </summary>
   class MissingPluginException: Exception {
      #region Constructors

      /// <summary>
      /// Keeps the underlying failure as InnerException.
      /// </summary>
      public MissingPluginException(string p, Exception e) : base(p, e) {
      }

      public MissingPluginException(string p) : base(p) {
      }

      public MissingPluginException() {
      }

      #endregion
   }
}
