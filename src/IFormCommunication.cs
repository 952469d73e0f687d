using BaseImplementModule.Commons.Functions;
using BaseImplementModule.Commons.Module;
using System;
/*
 * cac form de tao thanh component can thoa man interface nay
 * 
 */
namespace BaseImplementModule.Commons
{
    /// <summary>
    /// Contract for forms used as components of a module function.
    /// </summary>
    public interface IFormCommunication
    {
        //form phai co moduletham chieu
        AbstractModule Module
        {
            get;
            set;
        }
        //thuoc tinh đưa vào kiểu truy cap chuc nang: read hay write
        bool IsReadOnly
        {
            get;
            set;
        }
        //thuoc tinh dua vao id cua function 
        string FunctionID
        {
            get;
        }
        //thuoc tinh dua vao function
        AbsFunction Function
        {
            get;
            set;
        }
        /// <summary>
        /// thuộc tính dùng để đánh dấu dữ liệu có thay đổi hay không
        /// </summary>
        bool Dirty
        {
            get;
            set;
        }
        //phuong thuc duoc goi khi refresh form voi du lieu truyen vao
        void RefreshWithParams(object[] args);
        //ham thong bao dang lam viec
        void NontifyData();
        //lay ra du lieu ben trong form
        void LoadData();
        /// <summary>
        /// load lại dữ liệu
        /// </summary>
        void ReLoadData();
        /// <summary>
        /// connect handler
        /// </summary>
        void connectHandler();
        /// <summary>
        /// event reshow
        /// </summary>
        event EventHandler OnReShowEvent;
        /// <summary>
        /// tao thuoc tinh
        /// </summary>
        void CreateOnReShowEvent();
    }
}
