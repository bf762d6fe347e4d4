/*
 * Contract that creates a form of any type T deriving from the Windows Forms Form class.
 */
using System.Windows.Forms;

namespace SelteTia.UserInterface
{
    public interface IFormFactory
    {
        T CreateForm<T>() where T : Form;
    }
}
