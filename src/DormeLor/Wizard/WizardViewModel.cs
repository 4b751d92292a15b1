/*
 * An empty class with no members or behavior.
 */
namespace DormeLor.Wizard
{
    public class WizardViewModel
    {
    }
}
