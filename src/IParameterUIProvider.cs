/*
 * Builds an IParameterUI for a given IParameter from the service interface.
 */
using Agilent.B1500.Test.Methods.ApplicationTest.ServiceInterface;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    public interface IParameterUIProvider
    {
        IParameterUI Create(IParameter paramter);
    }
}
