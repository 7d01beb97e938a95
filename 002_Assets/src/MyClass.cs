/*
 * Holds one async void method that awaits an empty delegate queued to the thread pool; callers
 * cannot await it.
 */
using System;
using System.Threading.Tasks;

namespace RenvaLia
{
    public class MyClass
    {
        public MyClass() { }
        public async void sample2()
        {
            await Task.Run(() =>
            {
            });

        }
    }
}
