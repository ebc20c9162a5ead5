/*
 * Loads password records for binding and saves changes through a new DbContext per operation.
 * Refresh runs the private loader on a new thread, which sets IsLoading, reads every row ordered
 * by NO_Show, publishes Records and clears IsLoading. Add and Delete save and then call Refresh,
 * while Edit saves and patches SelectedRecord in place. Edit and Delete do nothing unless a record
 * is selected.
 */
using System;
using System.Linq;
using System.Threading;
using System.Collections;
using PasswordManager.Model;
using ControlLibrary.Common;
using HelperLibrary;

namespace PasswordManager.ViewModel
{
    public class PasswordInfoViewModel : NotifyPropertyChanged
    {
        public IEnumerable Records { get; private set; }

        private PasswordInfo _selectedRecord;
        /// <summary>
        /// Setting a value recomputes IsSelected, true for any non-null record, and raises a change
        /// notice for IsSelected only.
        /// </summary>
        public PasswordInfo SelectedRecord
        {
            get { return _selectedRecord; }
            set
            {
                _selectedRecord = value;
                this.IsSelected = value != null;
                this.OnPropertyChanged("IsSelected");
            }
        }

        public bool IsSelected { get; private set; }

        private bool _isLoading;
        public bool IsLoading
        {
            get { return _isLoading; }
            set { this.SetProperty(ref _isLoading, value, "IsLoading"); }
        }

        #region 私有方法
        /// <summary>
        /// Runs on the thread started by Refresh, so its property changes and any error box come
        /// from that thread; the finally block resets IsLoading whether the load succeeds or fails.
        /// </summary>
        private void refresh()
        {
            this.IsLoading = true;
            Thread.Sleep(123);
            try
            {
                using (DbContext ctx = new DbContext())
                {
                    // ToList reads the rows while the context is open; OrderBy then sorts that
                    // in-memory list each time Records is enumerated, after disposal.
                    this.Records = ctx.PasswordInfos.ToList().OrderBy(r => r.NO_Show);
                }
                // Records raises no notice of its own, so it is raised here; after an error this
                // is skipped and the old list stays.
                this.OnPropertyChanged("Records");
            }
            catch (Exception ex)
            {
                Messagebox.ShowError(ex.Message);
            }
            finally
            {
                this.IsLoading = false;
            }
        }
        #endregion

        #region 公开方法
        /// <summary>
        /// Returns at once; Records changes later, when the background load ends.
        /// </summary>
        public void Refresh()
        {
            new Thread(refresh).Start();
        }

        public void Add(PasswordInfo model)
        {
            using (DbContext ctx = new DbContext())
            {
                // The stamp is written onto the caller's own object.
                model.CreateTime = DateTime.Now;
                ctx.PasswordInfos.Add(model);
                ctx.SaveChanges();
                this.Refresh();
            }
        }

        public void Edit(PasswordInfo model)
        {
            if (this.IsSelected)
            {
                using (DbContext ctx = new DbContext())
                {
                    // The row is found by the selected record's ID; the passed model's ID is
                    // ignored.
                    var record = ctx.PasswordInfos.Where(r => r.ID == this.SelectedRecord.ID).FirstOrDefault();
                    if (record != null)
                    {
                        record.NO_Show = model.NO_Show;
                        record.Name_Show = model.Name_Show;
                        record.PSWD_Show = model.PSWD_Show;
                        record.URL_Show = model.URL_Show;
                        record.Remark_Show = model.Remark_Show;
                        record.LastEditTime = DateTime.Now;

                        ctx.SaveChanges();

                        // The shown object is patched instead of reloaded, so Records keeps its
                        // order even if NO_Show changed, and LastEditTime is not copied.
                        this.SelectedRecord.NO_Show = model.NO_Show;
                        this.SelectedRecord.Name_Show = model.Name_Show;
                        this.SelectedRecord.PSWD_Show = model.PSWD_Show;
                        this.SelectedRecord.URL_Show = model.URL_Show;
                        this.SelectedRecord.Remark_Show = model.Remark_Show;
                    }
                }
            }
        }

        public void Delete()
        {
            if (this.IsSelected)
            {
                using (DbContext ctx = new DbContext())
                {
                    var record = ctx.PasswordInfos.Where(r => r.ID == this.SelectedRecord.ID).FirstOrDefault();
                    if (record != null)
                    {
                        ctx.PasswordInfos.Remove(record);
                        ctx.SaveChanges();
                        this.Refresh();
                    }
                }
            }
        }
        #endregion
    }
}
