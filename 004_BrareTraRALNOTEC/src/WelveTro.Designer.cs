using BrareTra.RALNOTEC.IDMIntegration;
