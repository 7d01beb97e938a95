/*
 * Wraps a platform image object; subclasses override Dispose to release it.
 */
using System;

namespace RenvaLia.CrossGUI
{
    public class CrossImage
    {
        public Object data;
       
        public CrossImage(Object data)
        {
            this.data = data;
        }

        public virtual void Dispose()
        {
            
        }

    }
}
