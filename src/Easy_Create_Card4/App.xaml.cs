using System.Windows;

namespace EasyCreateCard4
{
    public partial class App : Application
    {
    }
}
