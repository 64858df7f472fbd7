/*
 * Evaluates an arithmetic expression by wrapping it as the return value of a generated VB.NET
 * function, compiling that in memory and invoking it through reflection. Imports System.Math lets
 * the expression use functions such as Sin or Sqrt without a prefix.
 */
using System;
using System.CodeDom.Compiler;
using System.Reflection;
using Microsoft.VisualBasic;

namespace WindowsFormsApplication1
{
    public static class CCalculator
    {
        static Assembly ass = null;
        static Type aClass = null;
        static MethodInfo aMethod = null;
        static object obj;

        /// <summary>
        /// An empty string returns 0, and a null string throws at expr.Length. Each call compiles
        /// and loads a new assembly.
        /// </summary>
        public static double Calc(string expr)
        {
            if (expr.Length == 0) return 0;
            CompilerParameters cod = new CompilerParameters(null, string.Empty, false);
            cod.GenerateExecutable = false;
            cod.GenerateInMemory = true;           
            string code = "Imports System.Math\nPublic Class Calculate\nPublic Function Calc() As Double\nReturn " + expr + "\nEnd Function\nEnd Class\n";
            CompilerResults cr = new VBCodeProvider().CompileAssemblyFromSource(cod, code);
            // All compiler messages are joined, one per line, into one ApplicationException, so a
            // caller sees every syntax error at once.
            if (cr.Errors.Count > 0)
            {
                string meldung = string.Empty;
                foreach (CompilerError err in cr.Errors)
                    meldung += err.ToString() + "\n";
                ass = null;
                expr = string.Empty;
                throw new ApplicationException(meldung);
            }
            ass = cr.CompiledAssembly;
            aClass = ass.GetType("Calculate");
            aMethod = aClass.GetMethod("Calc");
            obj = Activator.CreateInstance(aClass);
            // Unboxing to double works because the generated function is declared As Double.
            return (double)aMethod.Invoke(obj, null);
        }
    }
}
