/*
 * Event data whose CreatedControl starts null and can be set by the sender or a handler; the
 * delegate pairs it with the sender object.
 */
using System;
using System.Windows.Forms;

namespace Optimist.Class
{
    public delegate void CreateControlEventHandler(object sender, CreateControlEventArgs e);
    
    public class CreateControlEventArgs : EventArgs
    {

        public CreateControlEventArgs()
        {
        }



        public Control CreatedControl { get; set; }


    }

}
