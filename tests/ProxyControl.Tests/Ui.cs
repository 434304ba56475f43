using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit.Abstractions;
using Xunit.Sdk;

/// <summary>
/// Runs ProxyControl's code on one UI thread of its own and answers the modal dialogs it opens:
/// each MessageBox is noted in Mensajes and answered with the next of Botones (OK when none);
/// any other modal form on top is handed to the test's Formulario.
/// </summary>
static class Ui
{
    static readonly BlockingCollection<Action> cola = new BlockingCollection<Action>();
    public static readonly List<string> Mensajes = new List<string>();
    public static readonly Queue<DialogResult> Botones = new Queue<DialogResult>();
    static Action<Form> formulario;

    static Ui()
    {
        // The test host's base folder has no trailing separator; a program's always has one.
        string baseDir = AppDomain.CurrentDomain.BaseDirectory;
        if (!baseDir.EndsWith("/"))
            ((AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(AppDomain.CurrentDomain)).ApplicationBase = baseDir + "/";
        var hilo = new Thread(() =>
        {
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) => Responder();
            timer.Start();
            foreach (Action accion in cola.GetConsumingEnumerable())
                accion();
        });
        hilo.SetApartmentState(ApartmentState.STA);
        hilo.IsBackground = true;
        hilo.Start();
    }

    public static void Run(Action accion, Action<Form> alFormulario = null)
    {
        Exception error = null;
        var listo = new ManualResetEventSlim();
        cola.Add(() =>
        {
            Mensajes.Clear();
            formulario = alFormulario;
            try
            {
                accion();
                for (int i = 0; i < 5; i++) { Application.DoEvents(); Thread.Sleep(20); }
            }
            catch (Exception e) { error = e; }
            listo.Set();
        });
        if (!listo.Wait(TimeSpan.FromSeconds(90)))
            throw new TimeoutException("UI: " + string.Join(" | ", Mensajes));
        if (error != null)
            throw new Exception(error.Message, error);
    }

    static void Responder()
    {
        Form arriba = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
        if (arriba == null) return;
        if (arriba.GetType().Name == "MessageBoxForm")
        {
            Mensajes.Add((string)arriba.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(arriba));
            arriba.DialogResult = Botones.Count > 0 ? Botones.Dequeue() : DialogResult.OK;
        }
        else if (formulario != null && !enCurso)
        {
            // Outside the timer's Tick, so that the dialogs the answer opens get answered too.
            enCurso = true;
            arriba.BeginInvoke((Action)(() => { try { formulario(arriba); } finally { enCurso = false; } }));
        }
    }

    static bool enCurso;

    public static T Campo<T>(object objeto, string nombre)
    {
        return (T)objeto.GetType().GetField(nombre, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(objeto);
    }

    public static void Metodo(object objeto, string nombre, params object[] args)
    {
        objeto.GetType().GetMethod(nombre, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(objeto, args);
    }
}

/// <summary>Runs a class's tests in the order of their names (they follow ProxyControl's session).</summary>
public class PorNombre : ITestCaseOrderer
{
    public IEnumerable<TTestCase> OrderTestCases<TTestCase>(IEnumerable<TTestCase> testCases) where TTestCase : ITestCase
    {
        return testCases.OrderBy(t => t.TestMethod.Method.Name, StringComparer.Ordinal);
    }
}
