/*
 * Base for objects that report property changes: derived setters call SetProperty to store a value
 * and raise PropertyChanged under the given name.
 */
using System.ComponentModel;

namespace HelperLibrary
{
    /// <summary>
    /// 属性变更通知基类
    /// </summary>
    public class NotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 保存属性值并通知变更
        /// </summary>
        protected void SetProperty<T>(ref T field, T value, string propertyName)
        {
            // Stores and notifies on every call, even when the new value equals the old one.
            field = value;
            this.OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// 通知属性变更
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
