// Stand-in for the Alnonex plug-in framework's utilities, which can't be had.
// The messenger and the commands hand on to MvvmLight.
using System;
using GalaSoft.MvvmLight.Messaging;

namespace Alnonex.Framework.Utility
{
    public static class Singleton<T> where T : new()
    {
        public static T Instance { get; } = new T();
    }

    /// <summary>
    /// Carries messages between the client's components, each under a key string.
    /// </summary>
    public class HFMessageContext
    {
        private readonly Messenger _messenger = new Messenger();

        public void Register<T>(object recipient, object token, Action<T> action)
        {
            _messenger.Register(recipient, token, action);
        }

        public void Send<T>(T message, object token)
        {
            _messenger.Send(message, token);
        }
    }

    public class RelayCommand : GalaSoft.MvvmLight.CommandWpf.RelayCommand
    {
        public RelayCommand(Action execute) : base(execute)
        {
        }
    }

    public class RelayCommand<T> : GalaSoft.MvvmLight.CommandWpf.RelayCommand<T>
    {
        public RelayCommand(Action<T> execute) : base(execute)
        {
        }
    }
}
