namespace BrareTra.RALNOTEC.DataLayer.Hardwired { } namespace BrareTra.RALNOTEC.Models.Factory { }
