/*
 * Builds forms through the Ninject kernel, so each form's constructor dependencies are supplied by
 * the kernel's bindings.
 */
using System.Windows.Forms;
using Ninject;

namespace SelteTia.UserInterface
{
    public class FormFactory : IFormFactory
    {
        private readonly IKernel _kernel;

        public FormFactory(IKernel kernel)
        {
            _kernel = kernel;
        }

        public T CreateForm<T>() where T : Form
        {
            return _kernel.Get<T>();
        }
    }
}
