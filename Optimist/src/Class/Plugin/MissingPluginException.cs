/*
 * Defines an exception whose constructors pass an optional message and inner exception straight to
 * the base Exception.
 */
using System;

namespace Optimist.Class.Plugin {
   /// <summary>
   /// Having no access modifier, the class is internal and visible only inside its own assembly.
   /// </summary>
   class MissingPluginException: Exception {
      #region Constructors

      public MissingPluginException(string message, Exception innerException) : base(message, innerException) {
      }

      public MissingPluginException(string message) : base(message) {
      }

      public MissingPluginException() {
      }

      #endregion
   }
}
