<?xml version="1.0" encoding="UTF-8"?>
<!-- UVGZ report: persons, UVGZ-LAAC salaries and totals per supplementary accident insurer. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:include href="common.xsl"/>
  <xsl:output method="text" encoding="UTF-8"/>
  <xsl:template match="/">
    <xsl:call-template name="report">
      <xsl:with-param name="institution" select="'UVGZ-LAAC'"/>
      <xsl:with-param name="salary" select="'UVGZ-LAAC-Salary'"/>
      <xsl:with-param name="details" select="true()"/>
    </xsl:call-template>
  </xsl:template>
</xsl:stylesheet>
