using System;
using Xunit;

public unsafe class ModuleTests
{
    /// <summary>
    /// Fails the test unless creation succeeds, then returns the typed wrapper for further checks.
    /// </summary>
    static TT Create<TT>(UtilMPipeline pp, int cuid) where TT : PXCMBase
    {
        TT instance;
        Assert.Equal(pxcmStatus.PXCM_STATUS_NO_ERROR, pp.session.CreateImpl(cuid, out instance));
        return instance;
    }

    [Fact]
    public void SessionCreatesAnAcceleratorAndNothingForAnUnknownCuid()
    {
        using (UtilMPipeline pp = new UtilMPipeline())
        {
            PXCMAccelerator a = Create<PXCMAccelerator>(pp, PXCMAccelerator.CUID);
            // Writes go straight to the native struct, and reads go through the wrapper's
            // properties, which shows the two share one store.
            a.QueryInstance()->accelType = PXCMAccelerator.AccelType.ACCEL_TYPE_GPU_VIA_DX9;
            a.QueryInstance()->device = PXCMAccelerator.Device.DEVICE_1;
            Assert.Equal(PXCMAccelerator.AccelType.ACCEL_TYPE_GPU_VIA_DX9, a.accelType);
            Assert.Equal(PXCMAccelerator.Device.DEVICE_1, a.device);
            a.Dispose();
            PXCMBase none;
            // An unknown class id gives a negative status and a null wrapper, not an exception.
            Assert.True(pp.session.CreateImpl(12345, out none) < 0);
            Assert.Null(none);
        }
    }

    [Fact]
    public void SchedulerKeepsItsPriorityAndSyncPointsWait()
    {
        using (UtilMPipeline pp = new UtilMPipeline())
        {
            PXCMScheduler scheduler = Create<PXCMScheduler>(pp, PXCMScheduler.CUID);
            scheduler.priority = PXCMScheduler.Priority.PRIORITY_HIGH;
            Assert.Equal(PXCMScheduler.Priority.PRIORITY_HIGH, scheduler.priority);
            PXCMScheduler.SyncPoint[] sps = new PXCMScheduler.SyncPoint[3];
            for (int i = 0; i < 3; i++)
            {
                PXCScheduler.SyncPoint* sp = PXCScheduler.CreateSyncPoint(scheduler.QueryInstance());
                // Only the middle sync point, index 1, is left incomplete, so any wait that
                // includes it has to time out.
                if (i != 1) PXCScheduler.SyncPoint.MarkDone(sp);
                sps[i] = new PXCMScheduler.SyncPoint((PXCBase*)sp, true);
            }
            uint idx;
            // The null entry must be skipped rather than waited on; points 0 and 2 are done, so
            // the wait succeeds.
            Assert.Equal(pxcmStatus.PXCM_STATUS_NO_ERROR, PXCMScheduler.SyncPoint.SynchronizeEx(new[] { sps[0], null, sps[2] }));
            // Point 1 never completes, so the wait of 10 times out and idx names 1, the point that
            // held it up.
            Assert.Equal(pxcmStatus.PXCM_STATUS_EXEC_TIMEOUT, PXCMScheduler.SyncPoint.SynchronizeEx(new[] { sps[0], sps[1] }, out idx, 10));
            Assert.Equal(1u, idx);
            PXCMScheduler.SyncPoint.Dispose(sps);
            // Disposing the same array twice must do nothing the second time.
            PXCMScheduler.SyncPoint.Dispose(sps);
        }
    }

    [Fact]
    public void LandmarkFillsTheSlotsOfTheFacesPoints()
    {
        using (UtilMPipeline pp = new UtilMPipeline())
        using (PXCMFaceAnalysis.Landmark landmark = Create<PXCMFaceAnalysis.Landmark>(pp, PXCMFaceAnalysis.Landmark.CUID))
        {
            for (int i = 0; i < 6; i++)
            {
                // Six points for face 4, each with its own label bit: 0x1000 shifted left by 0 to
                // 5, that is 0x1000 through 0x20000. position.x records the order in which they
                // were added.
                PXCMFaceAnalysis.Landmark.LandmarkData point = new PXCMFaceAnalysis.Landmark.LandmarkData { fid = 4, lidx = (uint)i, label = (PXCMFaceAnalysis.Landmark.Label)(0x1000 << i) };
                point.position.x = i;
                PXCFaceAnalysis.Landmark.AddPoint(landmark.QueryInstance(), &point);
            }
            // The array has room for seven points, but six are stored. The query fills slots 0 to
            // 5 in the order added, and slot 6 keeps its default label 0.
            PXCMFaceAnalysis.Landmark.LandmarkData[] data = new PXCMFaceAnalysis.Landmark.LandmarkData[7];
            Assert.Equal(pxcmStatus.PXCM_STATUS_NO_ERROR, landmark.QueryLandmarkData(4, PXCMFaceAnalysis.Landmark.Label.LABEL_6POINTS, data));
            for (int i = 0; i < 6; i++) Assert.Equal((float)i, data[i].position.x);
            Assert.Equal((PXCMFaceAnalysis.Landmark.Label)0, data[6].label);
            // No point belongs to face 9, so the query reports ITEM_UNAVAILABLE.
            Assert.Equal(pxcmStatus.PXCM_STATUS_ITEM_UNAVAILABLE, landmark.QueryLandmarkData(9, PXCMFaceAnalysis.Landmark.Label.LABEL_6POINTS, data));
            landmark.Dispose();
        }
    }

    [Fact]
    public void MetadataCreatesTheClassOfItsItems()
    {
        using (UtilMPipeline pp = new UtilMPipeline())
        using (PXCMMetadata metadata = Create<PXCMMetadata>(pp, PXCMMetadata.CUID))
        {
            // Two metadata objects from the same session are expected to get different uids.
            Assert.NotEqual(metadata.uid, Create<PXCMMetadata>(pp, PXCMMetadata.CUID).uid);
            PXCMetadata.AttachSerializable(metadata.QueryInstance(), 5, PXCMProjection.CUID);
            PXCMProjection projection;
            // Item 5 was attached with the projection class id, so asking for that id and class
            // creates a projection. The projection is then disposed twice.
            Assert.Equal(pxcmStatus.PXCM_STATUS_NO_ERROR, metadata.CreateSerializable(5, PXCMProjection.CUID, out projection));
            Assert.NotNull(projection);
            projection.Dispose();
            projection.Dispose();
            // Id 6 was never attached, so the call gives a negative status and a null out value.
            Assert.True(metadata.CreateSerializable(6, PXCMProjection.CUID, out projection) < 0);
            Assert.Null(projection);
            PXCMAccelerator accelerator;
            // The item and class id name a projection, but the out parameter is an accelerator, so
            // the test expects an InvalidCastException rather than a status.
            Assert.Throws<InvalidCastException>(() => metadata.CreateSerializable(5, PXCMProjection.CUID, out accelerator));
        }
    }

    [Fact]
    public void PowerStateAndVoiceRecognitionHandBackWhatTheyHold()
    {
        using (UtilMPipeline pp = new UtilMPipeline())
        {
            PXCMPowerState power = Create<PXCMPowerState>(pp, PXCMPowerState.CUID);
            power.state = PXCMPowerState.State.STATE_C2;
            // state is set through the wrapper and istate through the native struct; each is then
            // read from the other side.
            power.QueryInstance()->istate = PXCMPowerState.State.STATE_C1;
            Assert.Equal(PXCMPowerState.State.STATE_C2, power.state);
            Assert.Equal(PXCMPowerState.State.STATE_C1, power.istate);
            PXCMVoiceRecognition voice = Create<PXCMVoiceRecognition>(pp, PXCMVoiceRecognition.CUID);
#pragma warning disable 618
            Assert.Equal(pxcmStatus.PXCM_STATUS_NO_ERROR, voice.ProcessAudioAsync());
#pragma warning restore 618
            Assert.Equal(1, voice.QueryInstance()->endOfAudio);
            // Five modules, three of them created only here, are each disposed twice; the second
            // call must be harmless.
            foreach (PXCMBase module in new PXCMBase[] { power, voice, Create<PXCMSegmentation>(pp, PXCMSegmentation.CUID), Create<PXCMFaceAnalysis>(pp, PXCMFaceAnalysis.CUID), Create<PXCMFaceAnalysis.Detection>(pp, PXCMFaceAnalysis.Detection.CUID) })
            {
                module.Dispose();
                module.Dispose();
            }
        }
    }
}
