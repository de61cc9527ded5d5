/*
 * Declares a yes/no check and a pair of values computed from four inputs.
 */
using System;
namespace ZalbeVel.Core.Services
{
    public interface IAMService
    {
        bool IsInTension(string specialite, string dept);
        Tuple<double, double> CalculateObjectifs(string specialite, string option, int FA, int MT);
    }
}
