/*
 * Holds the input of a form for adding an offline store so a view can bind to it. The fields cover
 * the store's name and type, a person's name, sex and age, a region with five location levels,
 * address text, a set of dictionary-item choices about the store and its brand, optional open and
 * close times, and four image strings. Every data property keeps its value in a private field and
 * writes it through the inherited Set helper. The cancel command navigates back through the shared
 * home inner page service. The init and load hooks only call the base class.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using WelneTia.Logic;
using WelneTia.Logic.ApiClient;
using QuavoTor;
using QuavoTor.Logic;
using QuavoTor.Model;
using QuavoTor.Model.Contract;
using WelneTia.Model.Contract;
using QuavoTor.ViewModel;


namespace WelneTia.ViewModel
{
    /// <summary>
    /// Has no constructor logic, so every property starts as null until the view or other code
    /// assigns it.
    /// </summary>
    public class SfaAddOfflineStoreViewModel : BaseViewModel
    {
        #region Properties

        private string _storeName;
        public string StoreName
        {
            get
            {
                return _storeName;
            }
            // The lambda tells Set which property is changing, so the name it uses comes from the
            // property itself and follows it if the property is renamed. Every property below uses
            // the same pattern with its own field.
            set { Set(() => StoreName, ref _storeName, value); }
        }

        /// <summary>
        /// Choices like this one are whole StoreInfoDictItem objects rather than plain strings, so
        /// a bound list can hand the selected item straight back.
        /// </summary>
        private StoreInfoDictItem _StoreType;
        public StoreInfoDictItem StoreType
        {
            get
            {
                return _StoreType;
            }
            set { Set(() => StoreType, ref _StoreType, value); }
        }
        private string _name;
        public string Name
        {
            get
            {
                return _name;
            }
            set { Set(() => Name, ref _name, value); }
        }

        private StoreInfoDictItem _Sex;
        public StoreInfoDictItem Sex
        {
            get
            {
                return _Sex;
            }
            set { Set(() => Sex, ref _Sex, value); }
        }

        /// <summary>
        /// Age is kept as text, and nothing in this class parses or checks it, so any string the
        /// view sends is stored as it is.
        /// </summary>
        private string _age;
        public string Age
        {
            get
            {
                return _age;
            }
            set { Set(() => Age, ref _age, value); }
        }


        /// <summary>
        /// Region and the five Location properties below all use the same Region399 type. This
        /// class does not link them, so choosing a region does not clear or fill any location.
        /// </summary>
        private Region399 _region;
        public Region399 Region
        {
            get
            {
                return _region;
            }
            set { Set(() => Region, ref _region, value); }
        }

        private Region399 _location1;
        public Region399 Location1
        {
            get
            {
                return _location1;
            }
            set { Set(() => Location1, ref _location1, value); }
        }

        private Region399 _location2;
        public Region399 Location2
        {
            get
            {
                return _location2;
            }
            set { Set(() => Location2, ref _location2, value); }
        }

        private Region399 _location3;
        public Region399 Location3
        {
            get
            {
                return _location3;
            }
            set { Set(() => Location3, ref _location3, value); }
        }

        private Region399 _location4;
        public Region399 Location4
        {
            get
            {
                return _location4;
            }
            set { Set(() => Location4, ref _location4, value); }
        }

        private Region399 _location5;
        public Region399 Location5
        {
            get
            {
                return _location5;
            }
            set { Set(() => Location5, ref _location5, value); }
        }

        private string _addr;
        public string Addr
        {
            get
            {
                return _addr;
            }
            set { Set(() => Addr, ref _addr, value); }
        }

        private string _addrNo;
        public string AddrNo
        {
            get
            {
                return _addrNo;
            }
            set { Set(() => AddrNo, ref _addrNo, value); }
        }

        private string _nearBuilding;
        public string NearBuilding
        {
            get
            {
                return _nearBuilding;
            }
            set { Set(() => NearBuilding, ref _nearBuilding, value); }
        }

        /// <summary>
        /// The backing field name differs from the public name, but Set is given the
        /// StoreManagementForm expression, so that is the name it reports.
        /// </summary>
        private StoreInfoDictItem _ManagementForm;
        public StoreInfoDictItem StoreManagementForm
        {
            get
            {
                return _ManagementForm;
            }
            set { Set(() => StoreManagementForm, ref _ManagementForm, value); }
        }

        private StoreInfoDictItem _managerNum;
        public StoreInfoDictItem StoreManagerNum
        {
            get
            {
                return _managerNum;
            }
            set { Set(() => StoreManagerNum, ref _managerNum, value); }
        }

        private StoreInfoDictItem _manageRange;
        public StoreInfoDictItem StoreManageRange
        {
            get
            {
                return _manageRange;
            }
            set { Set(() => StoreManageRange, ref _manageRange, value); }
        }

        private StoreInfoDictItem _monomerChain;
        public StoreInfoDictItem StoreMonomerChain
        {
            get
            {
                return _monomerChain;
            }
            set { Set(() => StoreMonomerChain, ref _monomerChain, value); }
        }

        /// <summary>
        /// Nullable so that null can mean no time has been chosen. Nothing here compares OpenTime
        /// with CloseTime, so a close time earlier than the open time is accepted.
        /// </summary>
        private DateTime? _openTime;
        public DateTime? OpenTime
        {
            get
            {
                return _openTime;
            }
            set { Set(() => OpenTime, ref _openTime, value); }
        }

        private DateTime? _closeTime;
        public DateTime? CloseTime
        {
            get
            {
                return _closeTime;
            }
            set { Set(() => CloseTime, ref _closeTime, value); }
        }

        private StoreInfoDictItem _brandChannel;
        public StoreInfoDictItem BrandChannel
        {
            get
            {
                return _brandChannel;
            }
            set { Set(() => BrandChannel, ref _brandChannel, value); }
        }

        private StoreInfoDictItem _brandCatalog;
        public StoreInfoDictItem BrandCatalog
        {
            get
            {
                return _brandCatalog;
            }
            set { Set(() => BrandCatalog, ref _brandCatalog, value); }
        }

        private StoreInfoDictItem _storeArea;
        public StoreInfoDictItem StoreArea
        {
            get
            {
                return _storeArea;
            }
            set { Set(() => StoreArea, ref _storeArea, value); }
        }

        private StoreInfoDictItem _storeBusinessArea;
        public StoreInfoDictItem StoreBusinessArea
        {
            get
            {
                return _storeBusinessArea;
            }
            set { Set(() => StoreBusinessArea, ref _storeBusinessArea, value); }
        }

        private StoreInfoDictItem _storeMobilePay;
        public StoreInfoDictItem StoreMobilePay
        {
            get
            {
                return _storeMobilePay;
            }
            set { Set(() => StoreMobilePay, ref _storeMobilePay, value); }
        }

        private StoreInfoDictItem _counterQuantity;
        public StoreInfoDictItem CounterQuantity
        {
            get
            {
                return _counterQuantity;
            }
            set { Set(() => CounterQuantity, ref _counterQuantity, value); }
        }

        /// <summary>
        /// This and the three image properties below hold strings only. Nothing in this class
        /// loads, checks or uploads the images.
        /// </summary>
        private string _storeImg;
        public string StoreImg
        {
            get
            {
                return _storeImg;
            }
            set { Set(() => StoreImg, ref _storeImg, value); }
        }

        private string _businessLicenseImg;
        public string BusinessLicenseImg
        {
            get
            {
                return _businessLicenseImg;
            }
            set { Set(() => BusinessLicenseImg, ref _businessLicenseImg, value); }
        }
        private string _idNationalEmblemFaceImg;
        public string IdNationalEmblemFaceImg
        {
            get
            {
                return _idNationalEmblemFaceImg;
            }
            set { Set(() => IdNationalEmblemFaceImg, ref _idNationalEmblemFaceImg, value); }
        }
        private string _idHumanFaceImg;
        public string IdHumanFaceImg
        {
            get
            {
                return _idHumanFaceImg;
            }
            set { Set(() => IdHumanFaceImg, ref _idHumanFaceImg, value); }
        }


        #endregion

        #region Commands
        /// <summary>
        /// Built the first time the getter runs and then cached, so every binding that reads
        /// SaveCmd gets the same command instance.
        /// </summary>
        private RelayCommand _saveCmd;
        public RelayCommand SaveCmd
        {
            get
            {
                return _saveCmd ?? (_saveCmd = new RelayCommand(() =>
                {
                }));
            }
        }

        private RelayCommand _cancelCmd;
        public RelayCommand CancelCmd
        {
            get
            {
                // Created once on first read, like SaveCmd. Going back does not reset any field,
                // so the entered values stay on this instance for as long as it lives.
                return _cancelCmd ?? (_cancelCmd = new RelayCommand(() =>
                {
                    ViewModelLocator.Common.HomeInnerPageService.GoBack();
                }));
            }
        }
        #endregion
        #region Ctor

        /// <summary>
        /// Adds nothing to the base init. Any future setup, such as loading choice lists, can go
        /// after the base call.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
        }
        /// <summary>
        /// Only calls the base load hook. No properties are filled or reset when the view loads.
        /// </summary>
        protected override void OnLoaded()
        {
            base.OnLoaded();
        }
        #endregion
    }


}
