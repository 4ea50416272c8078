/*
 * Gives the warehouse, transfer-order, product-catalogue and offline-order features one static
 * method per backend call. Each method creates its own API client and fills the client's Sender
 * request object. The values come from a bindable filter or model, a pagination object or plain
 * arguments. It then calls ExecutePostAsync with the caller's callback, which receives the whole
 * R_Rest_InfoResult unchanged. Optional dates pass through GetDateTimeString, so an unset date
 * reaches the request as null. The class holds no fields, so calls do not depend on one another's
 * order.
 */
using System;
using System.Collections.Generic;
using WelneTia.Logic.ApiClient;
using WelneTia.Model.Bindable;
using WelneTia.Model.Contract;
using QuavoTor.Global.Extension;
using QuavoTor.Model.Contract;
using QuavoTor.Service.Pagination;

namespace WelneTia.Logic.Manager
{
    /// <summary>
    /// Every member is static, so callers use the class without creating an instance.
    /// </summary>
    public class WarehouseManager
    {
        public static void FetchWarehouseList(ShowWarehouseFilterModel filter, string type,
            System.Action<R_Rest_InfoResult<List<R1500findWarehouseList>>> action)
        {
            var api = new W1500findWarehouseListApiClient();
            // A null filter leaves the name, car number, driver and negative-inventory fields
            // unset. type is sent as warehouseType in either case.
            if (filter != null)
            {
                api.Sender.warehouseName = filter.Name;
                api.Sender.carNumber = filter.CarNumber;
                api.Sender.driverName = filter.DriverName;
                api.Sender.negativeInventory = filter.SelectedStatus.Key;
            }

            api.Sender.warehouseType = type;
            api.ExecutePostAsync(action);
        }

        /// <summary>
        /// Posts with no Sender fields set and hands the vehicle type list to the callback.
        /// </summary>
        public static void FetchWarehouseCarTypeList(
            System.Action<R_Rest_InfoResult<List<WarehouseCarType>>> action)
        {
            var api = new W1507findVehicleTypeListApiClient();
            api.ExecutePostAsync(action);
        }

        public static void AddWarehouse(ShowWarehouseModel data, System.Action<R_Rest_InfoResult<object>> action)
        {
            // The form values are turned into request codes. IsMain true gives warehouseType "3"
            // and false gives "2". CanNegative gives 1 or 0, and IsOpen gives status "1" or "0".
            // If no driver or car type is selected, the null-conditional chains send a null
            // driverId and vehicleType instead of throwing.
            var api = new W1501saveWarehouseApiClient
            {
                Sender =
                {
                    warehouseName = data.Name,
                    carNumber = data.CarNumber,
                    warehouseType = data.IsMain?"3":"2",
                    warehouseCode = data.WarehouseCode,
                    negativeInventory = data.CanNegative ? 1 : 0,
                    driverId = data.SelectedDriver?.custEmpId?.ToString(),
                    status = data.IsOpen ? "1" : "0",
                    vehicleCapacity = data.CarCapacity,
                    vehicleType = data.SelectedCarType?.vehicleType
                }
            };
            api.ExecutePostAsync(action);
        }

        public static void EditWarehouse(ShowWarehouseModel data, System.Action<R_Rest_InfoResult<object>> action)
        {
            // Uses the same mapping as AddWarehouse, plus the record id read from data.Info. Info
            // must therefore be set, which means this applies to a warehouse that already exists.
            var api = new W1502modifyWarehouseByIdApiClient
            {
                Sender =
                {
                    id = data.Info.id,
                    warehouseName = data.Name,
                    carNumber = data.CarNumber,
                    warehouseType = data.IsMain ? "3" : "2",
                    warehouseCode = data.WarehouseCode,
                    negativeInventory = data.CanNegative ? 1 : 0,
                    driverId = data.SelectedDriver?.custEmpId?.ToString(),
                    status = data.IsOpen ? "1" : "0",
                    vehicleCapacity = data.CarCapacity,
                    vehicleType = data.SelectedCarType?.vehicleType
                }
            };
            api.ExecutePostAsync(action);
        }

        public static void DeleteWarehouse(ShowWarehouseModel data, System.Action<R_Rest_InfoResult<object>> action)
        {
            // Only data.Info.id is sent, as warehouseId; the other model fields are ignored.
            var api = new W1503deleteWarehouseByIdApiClient
            {
                Sender =
                {
                    warehouseId = data.Info.id
                }
            };
            api.ExecutePostAsync(action);
        }

        public static void FetchTransferOrder(ShowTransferOrderFilterModel filter, PaginationParam pagination,
            System.Action<R_Rest_InfoResult<R_List<R1541findPcTransferOrders>>> action)
        {
            // Each of the four date bounds is optional and becomes null when unset. The in and out
            // warehouses send their id only when one is selected. Unlike the order-meeting calls,
            // the page values stay numeric here.
            var api = new W1541findPcTransferOrdersApiClient
            {
                Sender =
                {
                    createdStartDate = GetDateTimeString(filter.CreateStartDate),
                    createdEndDate = GetDateTimeString(filter.CreateEndDate),
                    checkStartDate = GetDateTimeString(filter.CheckStartDate),
                    checkEndDate = GetDateTimeString(filter.CheckEndDate),
                    inWarehouseId = filter.SelectedInWarehouse?.id,
                    outWarehouseId = filter.SelectedOutWarehouse?.id,
                    checkName = filter.CheckName,
                    createdBy = filter.CreateBy,
                    checkStatus = filter.CheckStatus.Key,
                    transType = filter.TransType.Key,
                    transferOrderNo = filter.TransferOrderNo,
                    pageSize = pagination.PageCount,
                    pageNo = pagination.PageNumber
                }
            };
            api.ExecutePostAsync(action);
        }

        public static void CheckTranferOrder(List<string> orderNos, bool isPass, bool isConfirm,
            System.Action<R_Rest_InfoResult<R1542checkTransferOrder>> action)
        {
            // orderNos is copied into an array, so it must not be null. The isPass and isConfirm
            // flags are forwarded unchanged.
            var api = new W1542checkTransferOrderApiClient
            {
                Sender =
                {
                    transferOrderNos = orderNos.ToArray(),
                    isPass = isPass,
                    isConfirm = isConfirm
                }
            };
            api.ExecutePostAsync(action);
        }

        public static void GetTranferOrderInfo(ShowTransferOrderModel data,
            System.Action<R_Rest_InfoResult<R1546getPcTransfersOrderDetail>> action)
        {
            var api = new W1546getPcTransfersOrderDetailApiClient
            {
                Sender =
                {
                    transferId = data.Info.id
                }
            };
            api.ExecutePostAsync(action);
        }

        public static void GetPrintTranferOrderInfo(string ids,
            System.Action<R_Rest_InfoResult<R1544TransforOrderPrintInfo>> action)
        {
            // ids is sent as a single transferId string without being split or checked.
            var api = new W1544printTransferOrderApiClient
            {
                Sender =
                {
                    transferId = ids
                }
            };
            api.ExecutePostAsync(action);
        }

        public static void EditTranferOrder(string orderNo, SimpleProductInfo[] prods,
            System.Action<R_Rest_InfoResult<object>> action)
        {
            var api = new W1549updateTransProductDetailApiClient
            {
                Sender =
                {
                    transferOrderNo = orderNo,
                    simpleProductInfos = prods
                }
            };
            api.ExecutePostAsync(action);
        }

        public static void FetchWarehouseProdList(string warehouseType, string warehouseId, string prodName,
            PaginationParam currentPagination,
            System.Action<R_Rest_InfoResult<R_List<R1504findWarehouseInventionList>>> action)
        {
            // The warehouse type, warehouse id and product name pass through as given, alongside
            // the page number and page size.
            var api = new W1504findWarehouseInventionListApiClient
            {
                Sender =
                {
                    warehouseId = warehouseId,
                    prodName = prodName,
                    warehouseType = warehouseType,
                    pageSize = currentPagination.PageCount,
                    pageNo = currentPagination.PageNumber
                }
            };
            api.ExecutePostAsync(action);
        }

        public static void FetchBrandList(System.Action<R_Rest_InfoResult<List<R11235findBrandForDealer>>> action)
        {
            var api = new W11235findBrandForDealerApiClient();
            api.ExecutePostAsync(action);
        }

        public static void FetchProdListByBrandCode(string brandCode, string prodName, string isSale, PaginationParam pagination,
            System.Action<R_Rest_InfoResult<R_List<R11236findPageProductForDealer>>> action)
        {
            // Only the page number is taken from pagination. pageSize is fixed at 2000 whatever
            // PageCount holds, so page 2 requests rows 2001 to 4000 if the server pages that way.
            var api = new W11236findPageProductForDealerApiClient
            {
                Sender =
                {
                    brandCode = brandCode,
                    prodName = prodName,
                    isSale = isSale,
                    pageNo = pagination.PageNumber,
                    pageSize = 2000
                }
            };
            api.ExecutePostAsync(action);
        }

        public static void SaveImportOrder(TransferOrderProdInfo[] prods, System.Action<R_Rest_InfoResult<object>> action)
        {
            // transType is always "5" for this save, and the product array is sent exactly as
            // given.
            var api = new W1540saveTransferOrderApiClient
            {
                Sender =
                {
                    transType = "5",
                    prodDetailList = prods
                }
            };
            api.ExecutePostAsync(action);
        }

        public static void FetchOfflineOrder(ShowOfflineOrderFilterModel filter, PaginationParam pagination, System.Action<R_Rest_InfoResult<R_List<R1532getOfflineOrderList>>> action)
        {
            // Dates pass through GetDateTimeString like in FetchTransferOrder. The status and
            // pay-type choices send their Key, and paging stays numeric.
            var api = new W1532getOfflineOrderListApiClient()
            {
                Sender =
                {
                    createStartTime = GetDateTimeString(filter.CreateStartDate),
                    createEndTime = GetDateTimeString(filter.CreateEndDate),
                    checkStartTime = GetDateTimeString(filter.CheckStartDate),
                    checkEndTime = GetDateTimeString(filter.CheckEndDate),
                    customerName = filter.CreatedName,
                    orderNo = filter.OrderNo,
                    orderStatus = filter.OrderStatus.Key,
                    payType = filter.PayType.Key,
                    pageSize = pagination.PageCount,
                    pageNo = pagination.PageNumber
                }
            };
            api.ExecutePostAsync(action);
        }

        /// <summary>
        /// This method and the two that follow each send only orderId; they differ only in the
        /// client and the response type.
        /// </summary>
        public static void ConfirmOrder(string orderId, System.Action<R_Rest_InfoResult<object>> action)
        {
            var api = new W1535orderConfirmApiClient
            {
                Sender =
                {
                    orderId = orderId
                }
            };
            api.ExecutePostAsync(action);
        }

        public static void ConfirmReceiveOrderMoney(string orderId, System.Action<R_Rest_InfoResult<object>> action)
        {
            var api = new W1534orderCollectionConfirmApiClient
            {
                Sender =
                {
                    orderId = orderId
                }
            };
            api.ExecutePostAsync(action);
        }

        public static void GetOfflineOrderDetail(string orderId, System.Action<R_Rest_InfoResult<R1533getOfflineOrderDetail>> action)
        {
            var api = new W1533getOfflineOrderDetailApiClient
            {
                Sender =
                {
                    orderId = orderId
                }
            };
            api.ExecutePostAsync(action);
        }

        /// <summary>
        /// Formats an optional filter date with the ToTodayString extension, which decides the text
        /// format.
        /// </summary>
        private static string GetDateTimeString(DateTime? datetime)
        {
            // Returning null for a missing date avoids reading .Value, which would throw on an
            // empty nullable.
            if (!datetime.HasValue) return null;
            return datetime.Value.ToTodayString();
        }
    }
}
